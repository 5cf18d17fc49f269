/*
 * Checks a password by deriving a key from it with the salt stored for the given key type. The
 * derived tag is compared byte by byte with the stored tag, and the derived key is handed out only
 * on a match.
 */
using System;
using System.Linq;
using UMappe.Models;
using UMappe.Services.Security.SecureVaultStorage;

namespace UMappe.Services.Security
{
    public class Authenticator : IAuthenticator
    {
        private readonly IUMappeSecureStorage _umappeSecureStorage;

        public Authenticator(IUMappeSecureStorage umappeSecureStorage)
        {
            _umappeSecureStorage = umappeSecureStorage;
        }

        public bool Authenticate(string password, KeyType keyType, out DerivedKey derivedKey)
        {
            // The out value must be set on every path; null means no stored key or a mismatch.
            derivedKey = null;
            var storedKey = _umappeSecureStorage.LoadAesKey(keyType);
            if (storedKey == null)
            {
                return false;
            }

            DerivedKey generatedKey = KeyDerivator.Derive(password, storedKey.Salt);
            bool matches = storedKey.Tag.SequenceEqual(generatedKey.Tag);

            if (matches)
            {
                derivedKey = generatedKey;
            }

            return matches;
        }
    }
}
