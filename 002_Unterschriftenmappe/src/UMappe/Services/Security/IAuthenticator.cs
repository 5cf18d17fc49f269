using UMappe.Models;

namespace UMappe.Services.Security
{
    public interface IAuthenticator
    {
        /// <summary>Checks the password against the stored key of the given type and returns the derived key.</summary>
        bool Authenticate(string password, KeyType keyType, out DerivedKey derivedKey);
    }
}
