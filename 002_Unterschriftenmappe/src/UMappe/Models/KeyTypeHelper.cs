using System.Collections.Generic;
using System.Linq;
using UMappe.Services.Security;

namespace UMappe.Models
{
    /// <summary>
    /// Helpeber class with lists of sets of key types
    /// </summary>
    public static class KeyTypeHelper
    {
        /// <summary>
        /// A list of all key types
        /// </summary>
        /// <returns>List of all key type are returned</returns>
        private static IEnumerable<KeyType> KeyTypes()
        {
            return new List<KeyType>() {
                KeyType.SignaturePasswordKey,
                KeyType.AuthenticationPasswordKey,
                KeyType.PrivateUserSignatureKey,
                KeyType.PrivateUserAuthenticationKey, KeyType.PrivateUserEncryptionKey,
                KeyType.PublicUserSignatureKey,
                KeyType.PublicUserAuthenticationKey, KeyType.PublicUserEncryptionKey,
                KeyType.PublicBankAuthenticationKey, KeyType.PublicBankEncryptionKey
            };
        }

        /// <summary>
        /// Returns a filtered list of key types
        /// </summary>
        /// <param name="filter">Filter parameter, object of flags</param>
        /// <returns>List of filtered keys, may be empty</returns>
        public static List<KeyType> KeyTypes(int filter)
        {
            return KeyTypeHelper.KeyTypes().Where(keyType => ((int)keyType & filter) == filter).ToList();
        }
    }
}
