/*
 * Maps four key types to one-letter version codes: signature S, public encryption E, private
 * encryption V and authentication A. Every other KeyType yields an empty string.
 */
using UMappe.Models;

namespace UMappe.Services.Provider
{
    public static class KeyTypeVersionProvider
    {
        public static string GetVersion(KeyType keyType)
        {
            if (keyType == KeyType.PrivateUserSignatureKey)
                return "S";
            if (keyType == KeyType.PublicUserEncryptionKey)
                return "E";
            if (keyType == KeyType.PrivateUserEncryptionKey)
                return "V";
            if (keyType == KeyType.PrivateUserAuthenticationKey)
                return "A";

            return string.Empty;
        }
    }
}
