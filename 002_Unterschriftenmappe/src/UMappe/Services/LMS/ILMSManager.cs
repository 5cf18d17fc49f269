using System.Threading.Tasks;

namespace UMappe.Services.LMS
{
    /// <summary>
    /// Requests of the license management system.
    /// </summary>
    public interface ILMSManager
    {
        Task<bool> ExecuteLMSRequest();
        Task<bool> ExecuteLMSRequest(string key);
    }
}
