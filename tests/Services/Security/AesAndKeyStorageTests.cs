using System;
using System.Linq;
using System.Text;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.Security;
using UMappe.Services.Security.SecureVaultStorage;
using Xunit;

namespace Unterschriftenmappe.Tests.Services.Security
{
    /// <summary>
    /// AES of the CryptoHandler and the keys of an account in the secure storage (private keys encrypted with the password key).
    /// </summary>
    public class AesAndKeyStorageTests
    {
        private static readonly byte[] Plain = Encoding.UTF8.GetBytes("Zahlungsauftrag über 1.250,00 EUR an Stahlhandel Berlin KG");

        [Theory]
        [InlineData(PaddingType.PKCS7)]
        [InlineData(PaddingType.ANSI_X9_23)]
        public void AesDecryptsWhatItEncrypted(PaddingType padding)
        {
            byte[] key = CryptoHandler.CreateRandomBytes(32);
            byte[] iv = CryptoHandler.CreateRandomBytes(16);

            byte[] encrypted = CryptoHandler.AESEncrypt(key, Plain, iv, padding);

            Assert.Equal(0, encrypted.Length % 16);
            Assert.False(encrypted.Take(Plain.Length).SequenceEqual(Plain));
            Assert.Equal(Plain, CryptoHandler.AESDecrypt(key, encrypted, iv, padding));
        }

        [Fact]
        public void AnotherKeyDoesNotDecrypt()
        {
            byte[] iv = new byte[16];
            byte[] encrypted = CryptoHandler.AESEncrypt(CryptoHandler.CreateRandomBytes(32), Plain, iv, PaddingType.ANSI_X9_23);

            byte[] decrypted = null;
            try
            {
                decrypted = CryptoHandler.AESDecrypt(CryptoHandler.CreateRandomBytes(32), encrypted, iv, PaddingType.ANSI_X9_23);
            }
            catch (Exception)
            {
            }
            Assert.False(decrypted != null && decrypted.SequenceEqual(Plain));
        }

        [Fact]
        public void KeysOfAnAccountAreStoredAndLoadedBack()
        {
            var platformStorage = new MemorySecureStorage();
            IUMappeSecureStorage storage = new UMappeSecureStorage(platformStorage);
            DerivedKey passwordKey = KeyDerivator.Derive("Auth-Passwort");
            var account = new AccountEntity { Context = new ContextEntity("https://bank.example/ebics", "HOST1", "PARTNER1", "USER1") };
            var privateKey = new Key { Version = "X002", Data = KeyCreator.CreateDEREncodedPrivateKey(1024) };
            var bankKey = new Key { Version = "E002", Data = Encoding.ASCII.GetBytes("oeffentlicher Schluessel der Bank") };
            account.SetKey(KeyType.PrivateUserAuthenticationKey, privateKey);
            account.SetKey(KeyType.PublicBankEncryptionKey, bankKey);

            storage.SaveKey(account, KeyType.PrivateUserAuthenticationKey, passwordKey);
            storage.SaveKey(account, KeyType.PublicBankEncryptionKey, null);

            Key loadedBankKey = storage.LoadKey(account, KeyType.PublicBankEncryptionKey);
            Assert.Equal(bankKey.Data, loadedBankKey.Data);
            Assert.Equal("E002", loadedBankKey.Version);

            Key loadedPrivateKey = storage.LoadKey(account, KeyType.PrivateUserAuthenticationKey, passwordKey);
            Assert.Equal(privateKey.Data, loadedPrivateKey.Data);
            Assert.Equal("X002", loadedPrivateKey.Version);

            // the private key is kept encrypted
            string stored = platformStorage.Values.Single(v => v.Key.EndsWith("_PrivateUserAuthenticationKey_key")).Value;
            Assert.DoesNotContain(Convert.ToBase64String(privateKey.Data).Substring(0, 40), stored);
        }
    }
}
