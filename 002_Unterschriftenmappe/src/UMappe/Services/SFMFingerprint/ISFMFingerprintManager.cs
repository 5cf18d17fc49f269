using System.Threading.Tasks;

namespace UMappe.Services.SFMFingerprint
{
    public interface ISFMFingerprintManager
    {
        Task<string> FetchFingerprints();
    }
}
