using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Prism;
using Prism.Ioc;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Models;
using UMappe.Services.AccountCreator;
using UMappe.Services.AccountImporter;
using UMappe.Services.FKP;
using UMappe.Services.FKP.Models;
using UMappe.Services.Manager;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using UMappe.Services.Security.Authentication;
using UMappe.Services.Security.SecureVaultStorage;
using Xamarin.Forms.Internals;
using Xunit;

namespace Unterschriftenmappe.Tests.Jobs.B
{
    /// <summary>
    /// Puts bank accounts on a phone whose app password is set, through the app's own services as the import does it: the
    /// authentication and signature passwords (import pages), an EBICS account of the kernel's bank folder (PARTNER1/USER1, keys
    /// from the app's key creator), the FKP portal login (FKP settings page) and the FKP accounts of the portal's import code;
    /// the trial starts as the import's finished page starts it.
    /// </summary>
    internal static class OrderAccounts
    {
        public const string AuthPassword = "Auth-Passwort-1!";
        public const string SignPassword = "Sign-Passwort-1!";

        private static T Get<T>() => PrismApplicationBase.Current.Container.Resolve<T>();

        public static void SetPasswordsAndStartTrial()
        {
            Assert.True(Get<IKeyManager>().InitializeAuthPassword(AuthPassword));
            Assert.True(Get<IKeyManager>().InitializeSignPassword(SignPassword));
            Settings.TrialLicenseStartDate = DateTime.Today;
        }

        public static void AddEbicsAccount()
        {
            var account = new AccountEntity
            {
                BankCodes = new List<string> { "37040044" },
                Context = new ContextEntity("https://ebics.bank.example/ebics", "EBIXHOST", "PARTNER1", "USER1"),
                IniHasBeenSentToBankServer = true,
                HiaHasBeenSentToBankServer = true,
                BankKeysConfirmedByUser = true,
            };
            foreach (KeyType keyType in new[] { KeyType.PrivateUserAuthenticationKey, KeyType.PrivateUserEncryptionKey, KeyType.PrivateUserSignatureKey })
            {
                GenerateAccountKeysEnhancer.GenerateKeyAndEnhanceAccount(ref account, keyType);
            }
            var authenticator = Get<IAuthenticator>();
            Assert.True(authenticator.Authenticate(AuthPassword, KeyType.AuthenticationPasswordKey, out DerivedKey authKey));
            Assert.True(authenticator.Authenticate(SignPassword, KeyType.SignaturePasswordKey, out DerivedKey signKey));
            Get<IAccountProvider>().Save(account, authKey, signKey);
        }

        /// <summary>The portal login of the FKP settings page and the portal's URL it looks up, then the FKP import with the code the portal shows.</summary>
        public static void ImportFkpAccounts(string serversData)
        {
            var storage = Get<IUMappeSecureStorage>();
            storage.SaveFKPUserID("mueller.admin");
            storage.SaveFKPPassword("Mappe#2025");
            storage.SaveFKPBankcode("37040044");
            storage.SaveFKPUrl(MainLoop.Wait(Get<IFKPConnectionManager>().UrlAbfragenAsync(new FKPUrlAbfragenParameters { BLZ = "37040044" }), TimeSpan.FromSeconds(30)).Url);
            string code = File.ReadAllText(Path.Combine(serversData, "fkp", "importcode-mueller.admin.txt")).Trim();
            Assert.True(FKPImportDataHelper.TryGetImportData(code, out FKPImportData data));
            var importer = Get<IAccountImporter>();
            importer.Reset();
            importer.SetFKPImportData(data);
            importer.SetAuthenticationPassword(AuthPassword);
            importer.SetSigningPassword(SignPassword);
            var login = Get<IFKPConnectionManager>().LoginAsync(new FKPLoginParameters { BLZ = "37040044", UserId = "mueller.admin", Password = "Mappe#2025" });
            Assert.True(MainLoop.Wait(login, TimeSpan.FromSeconds(30)).Success);
            AccountImporterResult result = MainLoop.Wait(importer.StoreFKP(), TimeSpan.FromSeconds(60));
            Assert.Empty(result.GetFailureCodes());
        }
    }
}
