/*
 * Builds private user keys: both methods call KeyCreator for a DER-encoded private key with the
 * argument 2048 and tag it with the version KeyTypeVersionProvider gives for the key type.
 */
using System;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.Security;
using UMappe.Services.Provider;


namespace UMappe.Services.AccountCreator
{
    public static class GenerateAccountKeysEnhancer
	{
        public static void GenerateKeyAndEnhanceAccount(ref AccountEntity account, KeyType keyType)
        {
            var key = new Key()
            {
                Data = KeyCreator.CreateDEREncodedPrivateKey(2048),
                Version = KeyTypeVersionProvider.GetVersion(keyType)
            };

            // With a null account the generated key is discarded.
            account?.SetKey(keyType, key);
        }

        /// <summary>
        /// Returns the key without attaching it to an account.
        /// </summary>
        public static Key GenerateKey(KeyType keyType)
        => new Key()
            {
                Data = KeyCreator.CreateDEREncodedPrivateKey(2048),
                Version = KeyTypeVersionProvider.GetVersion(keyType)
            };
	}
}
