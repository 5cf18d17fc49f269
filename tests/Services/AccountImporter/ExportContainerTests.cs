using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.AccountExporter;
using UMappe.Services.AccountImporter;
using UMappe.Services.Security;
using Xunit;

namespace Unterschriftenmappe.Tests.Services.AccountImporter
{
    /// <summary>
    /// The export container: AccountExporter encrypts the FKP accounts with the transport password into segments,
    /// AccountImporter recognises them, AccountDataDecrypter and AccountJsonMarshaller restore the accounts.
    /// </summary>
    public class ExportContainerTests
    {
        private const string TransportPassword = "Transport-123";

        private static (string[] segments, AccountEntity account) Export()
        {
            using (var env = new ServiceTestEnvironment().LoggedIn())
            {
                var account = new AccountEntity
                {
                    Origin = Origin.FKP,
                    BIC = "COBADEFFXXX",
                    BankCodes = new List<string> { "50040000" },
                    Context = new ContextEntity("https://ebics.bank.example/ebics", "EBIXHOST", "PARTNER1", "USER1"),
                };
                account.SetKey(KeyType.PrivateUserSignatureKey, new Key { Version = "S", Data = KeyCreator.CreateDEREncodedPrivateKey(1024) });
                account.SetKey(KeyType.PrivateUserAuthenticationKey, new Key { Version = "A", Data = KeyCreator.CreateDEREncodedPrivateKey(1024) });
                account.SetKey(KeyType.PrivateUserEncryptionKey, new Key { Version = "V", Data = KeyCreator.CreateDEREncodedPrivateKey(1024) });
                env.Authenticator.Authenticate(ServiceTestEnvironment.AuthPassword, KeyType.AuthenticationPasswordKey, out DerivedKey authKey);
                env.Authenticator.Authenticate(ServiceTestEnvironment.SignPassword, KeyType.SignaturePasswordKey, out DerivedKey signKey);
                env.Accounts.Save(account, authKey, signKey);
                env.SecureStorage.SaveFKPUserID("fkp-nutzer");

                var exporter = new AccountExporter(env.Accounts, env.Authenticator, env.SecureStorage);
                return (exporter.ExportAllAccountsToJSONSegments(ServiceTestEnvironment.AuthPassword, ServiceTestEnvironment.SignPassword, TransportPassword), account);
            }
        }

        private static DecryptionResult Decrypt(IEnumerable<AccountSegment> segments, string password, byte[] tag, out byte[] decrypted)
        {
            List<AccountSegment> pages = segments.OrderBy(s => s.CurrentPageNumber).ToList();
            decrypted = null;
            return AccountDataDecrypter.Decrypt(password, tag, Convert.FromBase64String(pages[0].Salt), Convert.FromBase64String(pages[0].IV),
                ref decrypted, Convert.FromBase64String(string.Concat(pages.Select(p => p.Data))));
        }

        [Fact]
        public void ExportedAccountsAreRestoredWithTheTransportPassword()
        {
            var (segments, account) = Export();

            Assert.True(segments.Length > 1);
            var importer = new UMappe.Services.AccountImporter.AccountImporter(null, null, null, null, null);
            SegmentAddingResult added = null;
            foreach (string segment in segments.Reverse())
            {
                added = importer.AddSegment(segment);
            }
            Assert.Equal(ImportType.Export, importer.CurrentImportType);
            Assert.Equal(segments.Length, added.SegmentsImported);
            Assert.Equal(segments.Length, added.SegmentsRequiredForImport);

            Assert.Equal(DecryptionResult.Success, Decrypt(segments.Select(AccountSegmentMarshaller.Marshall), TransportPassword, null, out byte[] json));
            License license = null;
            FKPSettings fkpSettings = null;
            AccountEntity restored = new AccountJsonMarshaller().Marshall(Encoding.UTF8.GetString(json), ref license, ref fkpSettings).Single();

            Assert.Equal(Origin.FKP, restored.Origin);
            Assert.Equal("PARTNER1", restored.Context.PartnerId);
            Assert.Equal("USER1", restored.Context.UserId);
            Assert.Equal(new[] { "50040000" }, restored.BankCodes);
            Assert.Equal("fkp-nutzer", fkpSettings.FKPLogin);
            foreach (KeyType keyType in new[] { KeyType.PrivateUserSignatureKey, KeyType.PrivateUserAuthenticationKey, KeyType.PrivateUserEncryptionKey })
            {
                Assert.Equal(account.GetKey(keyType).Data, restored.GetKey(keyType).Data);
            }
        }

        [Fact]
        public void AWrongTransportPasswordOrATamperedTagDoesNotDecrypt()
        {
            var (segments, _) = Export();
            List<AccountSegment> pages = segments.Select(AccountSegmentMarshaller.Marshall).ToList();
            Decrypt(pages, TransportPassword, null, out byte[] json);

            DecryptionResult wrong = Decrypt(pages, "Transport-124", null, out byte[] wrongJson);
            Assert.False(wrong == DecryptionResult.Success && wrongJson.SequenceEqual(json));

            Assert.Equal(DecryptionResult.HMACVerificationFailure, Decrypt(pages, TransportPassword, new byte[32], out _));
        }
    }
}
