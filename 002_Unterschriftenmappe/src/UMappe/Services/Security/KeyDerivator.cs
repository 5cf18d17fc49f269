namespace UMappe.Services.Security
{
    using System;
    using UMappe.Models;

    /// <summary>
    /// KeyDerivator class for deriving a new key with a password.
    /// </summary>
    public static class KeyDerivator
    {
        /// <summary>
        /// Method for deriving a key from user input.
        /// </summary>
        /// <param name="password">Password.</param>
        /// <param name="salt">Salt.</param>
        /// <returns>A DerivedKey containing the Key, Salt, Tag.</returns>
        public static DerivedKey Derive(string password, byte[] salt)
        {
            byte[] key;

            // The same password and salt always give the same key, so the salt stored with a
            // DerivedKey must be passed back here. A null result throws ArgumentException.
            if (null == (key = CryptoHandler.DeriveKey(password, salt, 10000, 256, DigestAlgorithm.SHA256)))
            {
                throw new System.ArgumentException("Key could not be derived!");
            }

            return Derive(key, salt, password);
        }

        /// <summary>
        /// Method for deriving a key from user input.
        /// </summary>
        /// <param name="password">Password.</param>
        /// <returns>A DerivedKey containing the Key, Salt, Tag.</returns>
        public static DerivedKey Derive(string password)
        {
            byte[] salt, key;

            // A fresh 16-byte salt makes every call produce a different key. Callers must keep the
            // returned Salt to derive it again.
            salt = CryptoHandler.CreateRandomBytes(16);

            if (null == (key = CryptoHandler.DeriveKey(password, salt, 10000, 256, DigestAlgorithm.SHA256)))
            {
                throw new System.ArgumentException("Key could not be derived!");
            }

            return Derive(key, salt, password);
        }

        private static DerivedKey Derive(byte[] key, byte[] salt, string password)
        {
            byte[] toHash;

            try
            {
                DerivedKey derivedKey = new DerivedKey
                {
                    Salt = salt,
                    Key = key
                };

                byte[] pwBytes = System.Text.Encoding.UTF8.GetBytes(password);

                // The tag input is password, salt and key, in that order. With a 16-byte salt, the
                // length is the UTF-8 password length plus 16 plus the key length. Reordering
                // changes every tag.
                toHash = new byte[pwBytes.Length + key.Length + salt.Length];

                System.Buffer.BlockCopy(pwBytes, 0, toHash, 0, pwBytes.Length);
                System.Buffer.BlockCopy(salt, 0, toHash, pwBytes.Length, salt.Length);
                System.Buffer.BlockCopy(key, 0, toHash, pwBytes.Length + salt.Length, key.Length);

                derivedKey.Tag = CryptoHandler.SHA256Digest(toHash);

                return derivedKey;
            }
            catch
            {
                return null;
            }
        }
    }
}
