using System.Threading.Tasks;

namespace UMappe.Services
{
    /// <summary>
    /// The old signature app on the device (migration source).
    /// </summary>
    public interface IOldSignatureApp
    {
        Task OpenSignatureApp();
        Task<bool> IsSignatureAppInstalled();
    }
}
