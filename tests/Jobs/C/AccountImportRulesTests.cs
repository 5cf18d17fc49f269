using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Unterschriftenmappe.Tests.Services;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.AccountExporter;
using UMappe.Services.AccountImporter;
using UMappe.Services.AccountMigrator;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using Xunit;
using Importer = UMappe.Services.AccountImporter.AccountImporter;

namespace Unterschriftenmappe.Tests.Jobs.C
{
    /// <summary>
    /// The rules the imports rest on: which scanned segments make a complete import, which import or transport password opens it,
    /// and that accounts with the app's own keys come through export and import.
    /// </summary>
    public class AccountImportRulesTests
    {
        private static string[] Sample => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "import-qr.txt"));

        private static List<AccountImporterFailureCode> Validate(IEnumerable<string> segments, string importPassword = "Import#2025")
        {
            var importer = new Importer(null, null, null, null, null);
            foreach (string segment in segments)
            {
                importer.AddSegment(segment);
            }
            importer.SetImportPassword(importPassword);
            return importer.Validate().GetFailureCodes();
        }

        private static string Changed(string segment, Action<JObject> change)
        {
            JObject json = JObject.Parse(segment);
            change(json);
            return json.ToString(Formatting.None);
        }

        [Fact]
        public void SegmentsMissingOrWithAWrongPageCountOrNumberAreRefused()
        {
            Assert.Contains(AccountImporterFailureCode.InsufficientSegmentsAdded, Validate(Sample.Take(3)));
            Assert.Contains(AccountImporterFailureCode.NumberOfSegmentsInvalid, Validate(Sample.Select(s => Changed(s, j => j["NumPages"] = 0))));
            Assert.Contains(AccountImporterFailureCode.CurrentSegmentNumberInvalid,
                Validate(Sample.Select(s => Changed(s, j => j["Page"] = (int)j["Page"] + 1))));
            Assert.Contains(AccountImporterFailureCode.IncompleteSegment, Validate(Sample.Select(s => Changed(s, j => j["Salt"] = null))));
        }

        [Fact]
        public void OnlyTheImportPasswordWithAnIntactTagOpensTheSegments()
        {
            Assert.Contains(AccountImporterFailureCode.ImportPasswordInvalid, Validate(Sample, ""));
            Assert.Contains(AccountImporterFailureCode.DecryptionFailure, Validate(Sample, "Import#2024"));
            string[] tagged = Sample.Select(s => Changed(s, j => j["Tag"] = Convert.ToBase64String(new byte[32]))).ToArray();
            Assert.Contains(AccountImporterFailureCode.HMACVerificationFailure, Validate(tagged));
            Assert.DoesNotContain(AccountImporterFailureCode.DecryptionFailure, Validate(Sample));
        }

        [Fact]
        public void AnAccountWithTheKeysTheAppMakesIsExportedAndImportedAgain()
        {
            string[] segments;
            using (var phone = new ServiceTestEnvironment().LoggedIn())
            {
                var account = new AccountEntity
                {
                    Origin = Origin.FKP,
                    BankCodes = new List<string> { "37040044" },
                    Context = new ContextEntity("https://ebics.samplebank.example/ebics", "EBIXHOST", "PARTNER1", "USER7"),
                };
                foreach (KeyType keyType in new[] { KeyType.PrivateUserAuthenticationKey, KeyType.PrivateUserEncryptionKey, KeyType.PrivateUserSignatureKey })
                {
                    account.SetKey(keyType, new Key { Data = KeyCreator.CreateDEREncodedPrivateKey(1024), Version = KeyTypeVersionProvider.GetVersion(keyType) });
                }
                phone.Authenticator.Authenticate(ServiceTestEnvironment.AuthPassword, KeyType.AuthenticationPasswordKey, out DerivedKey authKey);
                phone.Authenticator.Authenticate(ServiceTestEnvironment.SignPassword, KeyType.SignaturePasswordKey, out DerivedKey signKey);
                phone.Accounts.Save(account, authKey, signKey);
                segments = new AccountExporter(phone.Accounts, phone.Authenticator, phone.SecureStorage)
                    .ExportAllAccountsToJSONSegments(ServiceTestEnvironment.AuthPassword, ServiceTestEnvironment.SignPassword, "Transport#1");
            }

            using (var other = new ServiceTestEnvironment().LoggedIn())
            {
                var importer = new Importer(other.Accounts, other.Authenticator, null, null, other.SecureStorage);
                foreach (string segment in segments)
                {
                    importer.AddSegment(segment);
                }
                importer.SetImportPassword("Transport#1");
                importer.SetAuthenticationPassword(ServiceTestEnvironment.AuthPassword);
                importer.SetSigningPassword(ServiceTestEnvironment.SignPassword);
                AccountImporterResult result = importer.Save();

                Assert.Empty(result.GetFailureCodes());
                Assert.Equal(1, result.GetAccountsImported());
                Assert.Equal("USER7", other.Accounts.GetAllAccounts().Single().Context.UserId);
            }
        }

        [Fact]
        public void OnlyTheTransportPasswordOfTheOldAppOpensItsMigrationData()
        {
            byte[] salt = Encoding.ASCII.GetBytes("salt-of-old-app!"), iv = Encoding.ASCII.GetBytes("iv-of-the-oldapp");
            byte[] key = new PBKDF2().GenerateDerivedKey(16, Encoding.UTF8.GetBytes("Transport#2025"), salt, 10);
            string Crypt(string json) => Convert.ToBase64String(CryptoHandler.AESEncrypt(key, Encoding.UTF8.GetBytes(json), iv, PaddingType.PKCS7));
            var data = new MigrationData { CryptedJsonData = Crypt("[]"), CryptedLicenseJsonData = Crypt("null"), Salt = Convert.ToBase64String(salt), InitializationVector = Convert.ToBase64String(iv) };

            List<AccountImporterFailureCode> Migrate(string password)
            {
                var migrator = new AccountMigrator(null, null);
                migrator.AddMigrationData(data);
                migrator.SetTransportPassword(password);
                return migrator.Validate().GetFailureCodes();
            }

            Assert.Contains(AccountImporterFailureCode.DecryptionFailure, Migrate("Transport#2024"));
            Assert.DoesNotContain(AccountImporterFailureCode.DecryptionFailure, Migrate("Transport#2025"));
        }
    }
}
