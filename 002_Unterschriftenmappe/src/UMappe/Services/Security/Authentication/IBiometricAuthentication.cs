using System.Threading.Tasks;

namespace UMappe.Services.Security.Authentication
{
    public interface IBiometricAuthentication
    {
        string BiometricAuthenticationType { get; }
        bool IsAvailable { get; }
        bool IsFacedIDAvailable { get; }
        Task<bool> SetupBiometricAuthenticationPopup();
        Task<bool> Authenticate();
    }
}
