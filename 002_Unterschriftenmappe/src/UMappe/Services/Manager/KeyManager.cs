/*
 * Keeps two password-derived AES keys, one for authentication and one for signing, in
 * IUMappeSecureStorage. Initializing derives a key from the password through KeyDerivator and
 * saves it only when no key of that type is loaded yet, so repeat calls return false and keep the
 * first key. The initialized checks load the stored key and report true only when both Salt and
 * Tag are set.
 */
using System;
using UMappe.Resources.Strings;
using UMappe.Services.Security;
using UMappe.Services.Security.SecureVaultStorage;
using UMappe.Models;

namespace UMappe.Services.Manager
{
    public class KeyManager : IKeyManager
    {
        private readonly IUMappeSecureStorage _secureVaultStorage;

        public KeyManager(IUMappeSecureStorage umappeSecureStorage)
        {
            _secureVaultStorage = umappeSecureStorage;
        }

        /// <summary>
        /// Derives and stores the key of the given type, unless one is already stored
        /// </summary>
        /// <param name="password"></param>
        /// <param name="keyType"></param>
        private bool Initialize(string password, KeyType keyType)
        {
            var result = false;

            var existingKey = _secureVaultStorage.LoadAesKey(keyType);

            // Returning before derivation means a later call with a different password cannot
            // replace the stored key.
            if (existingKey != null)
            {
                return false;
            }

            var derivedKey = KeyDerivator.Derive(password);

            // result is still false here, so reaching this point always saves the key and returns
            // true.
            if (!result)
            {
                _secureVaultStorage.SaveAesKey(keyType, derivedKey);
                result = true;
            }

            return result;
        }

        public bool InitializeAuthPassword(string password)
        {
            return Initialize(password, KeyType.AuthenticationPasswordKey);
        }

        public bool InitializeSignPassword(string password)
        {
            return Initialize(password, KeyType.SignaturePasswordKey);
        }

        private bool HasBeenInitialized(KeyType keyType)
        {
            var result = false;

            var derivedKey = _secureVaultStorage.LoadAesKey(keyType);

            if (derivedKey == null)
            {
                return result;
            }

            // A key holding neither Salt nor Tag counts as not initialized and yields false.
            if (derivedKey.Salt == null && derivedKey.Tag == null)
            {
                return result;
            }

            // Exactly one of Salt and Tag being null is treated as an inconsistent store and
            // throws instead of returning false.
            if (derivedKey.Salt == null)
            {
                throw new Exception(AppResources.PasswordManager_HasBeenInitialized_KeyCannotBeNull);
            }
            if (derivedKey.Tag == null)
            {
                throw new Exception(AppResources.PasswordManager_HasBeenInitialized_SaltCannotBeNull);
            }

            result = derivedKey.Salt != null && derivedKey.Tag != null;

            return result;
        }

        public bool HasAuthPasswordBeenInitialized()
        {
            return HasBeenInitialized(KeyType.AuthenticationPasswordKey);
        }

        public bool HasSignPasswordBeenInitialized()
        {
            return HasBeenInitialized(KeyType.SignaturePasswordKey);
        }
    }
}
