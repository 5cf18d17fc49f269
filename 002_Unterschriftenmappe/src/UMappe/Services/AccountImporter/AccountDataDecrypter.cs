/*
 * Encrypts and decrypts byte buffers with AES and PKCS7 padding under a password-derived key, and
 * reports the outcome as a result value instead of throwing. Encrypt and the tagged Decrypt derive
 * their key through CryptoHandler with the salt, 65536 iterations and SHA512. The tagged Decrypt
 * splits its derived key into an AES part and an HMAC part, and checks the tag over the iv
 * followed by the ciphertext before it decrypts. The other Decrypt overload derives a 16-byte key
 * with PBKDF2 over 10 iterations. Results come back through ref parameters, and any exception
 * becomes a failure result.
 */
using System;
using System.Linq;
using System.Text;
using UMappe.Services.Security;

namespace UMappe.Services.AccountImporter
{
	/// <summary>
	/// Decrypter for account data archives
	/// </summary>
	public static class AccountDataDecrypter
    {
		/// <summary>
		/// Encrypts Account Data
		/// </summary>
		public static EncryptionResult Encrypt(
			string password,
			byte[] salt,
			byte[] iv,
			ref byte[] encrypted,
			byte[] decrypted)
		{
			try
			{
				var derivedKey = CryptoHandler.DeriveKey(
					password,
					salt,
					65536,
					256,
					DigestAlgorithm.SHA512);

				if (derivedKey != null)
				{
					// The encrypted parameter is assigned only here, so on every failure path it
					// keeps the value the caller passed in.
					encrypted = CryptoHandler.AESEncrypt(derivedKey, decrypted, iv, PaddingType.PKCS7);
					return encrypted != null ? EncryptionResult.Success : EncryptionResult.EncryptionFailure;
				}

				return EncryptionResult.EncryptionFailure;
			}
			catch
			{
				return EncryptionResult.EncryptionFailure;
			}
		}

        /// <summary>
        /// Decrypts Account Data
        /// </summary>
        public static DecryptionResult Decrypt(
            string password,
            byte[] tag,
            byte[] salt,
            byte[] iv,
            ref byte[] decrypted,
            byte[] encrypted)
        {
			try
			{
				var derivedKey = CryptoHandler.DeriveKey(
					password,
					salt,
					65536,
					512,
					DigestAlgorithm.SHA512);

				if (derivedKey != null)
				{
					// check HMAC
					var hmac = derivedKey.Skip(32).Take(32).ToArray();

					// The MAC input is the iv bytes followed by the ciphertext bytes, so a 16-byte
					// iv and a 32-byte ciphertext give a 48-byte input, and the tag must be
					// computed in the same order.
					var ivEncrypted = new byte[iv.Length + encrypted.Length];
					Buffer.BlockCopy(iv, 0, ivEncrypted, 0, iv.Length);
					Buffer.BlockCopy(encrypted, 0, ivEncrypted, iv.Length, encrypted.Length);

					var verificationHMAC = CryptoHandler.DeriveHMAC(ivEncrypted, hmac);

					// A null or empty tag skips the comparison, and decryption goes ahead.
					if (tag != null && tag.Length != 0)
					{
						if (!verificationHMAC.SequenceEqual(tag))
						{
							return DecryptionResult.HMACVerificationFailure;
						}
					}

					// Bytes 0–31 form the AES key and bytes 32–63 form the HMAC key, so the two
					// keys never share bytes.
					var AESKey = new byte[32];
					Buffer.BlockCopy(derivedKey, 0, AESKey, 0, 32);

					decrypted = CryptoHandler.AESDecrypt(AESKey, encrypted, iv, PaddingType.PKCS7);
					return decrypted != null ? DecryptionResult.Success : DecryptionResult.DecryptionFailure;
				}

				return DecryptionResult.KeyDerivationFailure;
			}
			catch
			{
				// Exceptions here, including those thrown during HMAC verification, are reported
				// as DecryptionFailure, not KeyDerivationFailure.
				return DecryptionResult.DecryptionFailure;
			}
        }

		/// <summary>
		/// Decrypts Account Data
		/// </summary>
		public static DecryptionResult Decrypt(
			string password,
			byte[] salt,
			byte[] iv,
			ref byte[] decrypted,
			byte[] encrypted)
		{
			try
			{
				var keyDerivation = new PBKDF2();
				var derivedKey = keyDerivation.GenerateDerivedKey(16, Encoding.UTF8.GetBytes(password), salt, 10);

				if (derivedKey != null)
				{
					decrypted = CryptoHandler.AESDecrypt(derivedKey, encrypted, iv, PaddingType.PKCS7);
					return decrypted != null ? DecryptionResult.Success : DecryptionResult.DecryptionFailure;
				}

				return DecryptionResult.KeyDerivationFailure;
			}
			catch
			{
				return DecryptionResult.DecryptionFailure;
			}
		}
    }
}
