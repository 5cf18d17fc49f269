using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Unterschriftenmappe.Tests.Support;
using UMappe.Services.AccountImporter;
using UMappe.Services.Security;
using Xamarin.Forms.Internals;
using Xunit;

namespace Unterschriftenmappe.Tests.Jobs.C
{
    /// <summary>Bank accounts listed, deleted, managed, added by import (EBICS, FKP), creation, migration and export.</summary>
    [Collection(AppCollection.Name)]
    public class AccountJobsTests : IClassFixture<ServersFixture>
    {
        private const string AuthPassword = "Auth-Pass-1!";
        private const string SignPassword = "Sign-Pass-1!";
        private readonly ServersFixture servers;

        public AccountJobsTests(ServersFixture servers) => this.servers = servers;

        /// <summary>The sample import of the kernel's bank (stubs/banking_kernel/bank/import-qr.txt, import password "Import#2025").</summary>
        private static string[] Sample => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "import-qr.txt"));

        private static PhoneSession NewPhone()
        {
            var phone = new PhoneSession();
            phone.SetFirstAppPassword();
            phone.Tap("OK");
            return phone;
        }

        /// <summary>Scans the codes on the import page, then enters the import password.</summary>
        private static void Scan(PhoneSession phone, IEnumerable<string> codes)
        {
            phone.Tap("Bankzugang importieren");
            phone.Tap("QR-Code scannen");
            foreach (string code in codes)
            {
                phone.Type("Text of the code", code);
                phone.Tap("button \"Scan\"");
            }
        }

        /// <summary>Sets the new authentication and signature passwords (the import or creation goes on after each).</summary>
        private static void SetPasswords(PhoneSession phone)
        {
            phone.WaitFor("Authentifizierungspasswort festlegen");
            phone.Type("entry \"\"", AuthPassword);
            phone.Type("Passwort wiederholen", AuthPassword);
            phone.WaitFor("(AccountImporterSignPasswordPage)");
            phone.Type("entry \"\"", SignPassword);
            phone.Type("Passwort wiederholen", SignPassword);
        }

        private static PhoneSession Imported(IEnumerable<string> codes = null, string password = "Import#2025")
        {
            PhoneSession phone = NewPhone();
            Scan(phone, codes ?? Sample);
            phone.Type("(password)", password);
            SetPasswords(phone);
            phone.WaitFor("1 Bankzugang wurde erfolgreich importiert");
            return phone;
        }

        private static void Finish(PhoneSession phone)
        {
            phone.WaitFor("button \"Fertig\"\n");
            phone.Tap("Fertig");
            phone.WaitFor("(BankAccountsPage)");
        }

        private static void SavePortalLogin(PhoneSession phone)
        {
            phone.Tap("☰");
            phone.Tap("Einstellungen");
            phone.Tap("Firmenkundenportal");
            phone.Type("Benutzerkennung", "mueller.admin");
            phone.Type("Passwort", "Mappe#2025");
            phone.Type("Bankleitzahl", "37040044");
            phone.Tap("Zugangsdaten prüfen");
            phone.WaitFor("erfolgreich");
            phone.Tap("OK");
            phone.Tap("☰");
            phone.Tap("Bankzugänge");
        }

        private static string[] BankUploads(PhoneSession phone) => Directory.GetFiles(Path.Combine(phone.Folder, "bank"), "*.dat").Select(Path.GetFileName).ToArray();

        [Fact]
        public void TheSampleOfTheBankIsImportedWithTheImportPasswordAndNewPasswords()
        {
            using PhoneSession phone = NewPhone();
            Scan(phone, Sample);
            phone.Type("(password)", "Import#2024");
            phone.WaitFor("Falsches Importpasswort");
            phone.Tap("OK");
            phone.Type("(password)", "Import#2025");
            SetPasswords(phone);
            phone.WaitFor("1 Bankzugang wurde erfolgreich importiert");
        }

        /// <summary>Logs out and in again: the login looks up the portal's URL for the portal login that the sample brought.</summary>
        private static void LogInAgain(PhoneSession phone)
        {
            phone.Tap("☰");
            phone.Tap("Abmelden");
            phone.Type("App-Passwort", "Passwort-1!");
            phone.WaitFor("(OrdersPage)");
        }

        [Fact]
        public void ImportedAccountsAreListedAfterLoggingInAgainAndTheirOrdersFetchedWithoutAPortalError()
        {
            using PhoneSession phone = Imported();
            Finish(phone);
            LogInAgain(phone);
            phone.Tap("Filter");
            phone.Tap("EBICS");
            phone.Type("Authentifizierungspasswort", AuthPassword);
            phone.Tap("button \"OK\"");
            MainLoop.RunUntil(() => !phone.Screen.Render().Contains("(busy)") && phone.Screen.Render().Contains("A0B2"), TimeSpan.FromSeconds(30));
            Assert.DoesNotContain("(busy)", phone.Screen.Render());
            Assert.DoesNotContain("Firmenkundenportals", phone.WaitFor("A0B1"));
            phone.Tap("☰");
            phone.Tap("Bankzugänge");
            string shown = phone.WaitFor("Commerzbank");
            Assert.Contains("PARTNER1", shown);
            Assert.Contains("USER1", shown);
        }

        [Fact]
        public void ASwipedAccountIsDeleted()
        {
            using PhoneSession phone = Imported();
            Finish(phone);
            phone.Tap("Swipe");
            phone.Tap("image DELETE");
            MainLoop.RunUntil(() => !phone.Screen.Render().Contains("USER1"), TimeSpan.FromSeconds(10));
            Assert.DoesNotContain("USER1", phone.Screen.Render());
        }

        [Fact]
        public void DetailsRefreshBankKeysChangeKeysAndDisableTheAccount()
        {
            using PhoneSession phone = Imported();
            Finish(phone);
            LogInAgain(phone);
            phone.Tap("☰");
            phone.Tap("Bankzugänge");
            phone.Tap("tap: (ContentView)");
            phone.WaitFor("EBIXHOST");
            phone.Tap("Bankschlüssel aktualisieren");
            phone.WaitFor("Authentifizierungspasswort ein");
            phone.Type("Authentifizierungspasswort", AuthPassword);
            phone.Tap("OK");
            phone.WaitFor("Stimmen die Hashwerte überein?");
            phone.Tap("Bestätigen");
            phone.WaitFor("alert");
            phone.Tap("OK");

            phone.Tap("Schlüssel ändern");
            phone.Tap("Erlauben");
            phone.WaitFor("Signaturpasswort ein");
            phone.Type("Passwort", SignPassword);
            phone.Tap("Unterschreiben");
            phone.WaitFor("Schlüssel geändert");
            phone.Tap("OK");
            Assert.Contains(BankUploads(phone), f => f.StartsWith("HCA_"));
            Assert.Contains(BankUploads(phone), f => f.StartsWith("PUB_"));

            phone.Tap("Bankzugang sperren");
            phone.Tap("OK");
            phone.WaitFor("Signaturpasswort ein");
            phone.Type("Passwort", SignPassword);
            phone.Tap("Unterschreiben");
            phone.WaitFor("Bankzugang gesperrt");
            Assert.Contains(BankUploads(phone), f => f.StartsWith("SPR_"));
        }

        [Fact]
        public void AnAccountIsAddedByImportOrByCreation()
        {
            using PhoneSession phone = NewPhone();
            phone.Tap("Bankzugang importieren");
            phone.WaitFor("Wie möchten Sie Ihre Bankzugänge übernehmen?");
            phone.Do("back");
            phone.Tap("Neuen Bankzugang einrichten");
            phone.WaitFor("(AccountCreatorAccessParametersPage)");
        }

        [Fact]
        public void TheHowToVideosShowWhatTheyPlay()
        {
            using PhoneSession phone = NewPhone();
            phone.Tap("Bankzugang importieren");
            phone.Tap("image import_option_one");
            phone.WaitFor("video IMPORT_Sparkasse_de_Android.mp4");
            phone.Do("back");
            phone.Tap("image import_option_two");
            phone.WaitFor("video IMPORT_MB_Android.mp4");
        }

        [Fact]
        public void PortalAccountsAreImportedWithTheImportCodeOfThePortal()
        {
            using PhoneSession phone = NewPhone();
            SavePortalLogin(phone);
            Scan(phone, File.ReadAllLines(Path.Combine(servers.Data, "fkp", "importcode-mueller.admin.txt")));
            SetPasswords(phone);
            phone.WaitFor("1 Bankzugang aus dem Firmenkundenportal wurde übernommen", 90);
            Assert.Contains("ADMIN01", File.ReadAllText(Path.Combine(servers.Data, "fkp", "zugaenge.json")));
            Assert.Contains(BankUploads(phone), f => f.StartsWith("HIA_"));
        }

        [Fact]
        public void ANewAccountIsCreatedUpToTheIniLetter()
        {
            using PhoneSession phone = NewPhone();
            SavePortalLogin(phone);
            phone.Tap("Neuen Bankzugang einrichten");
            phone.Type("Teilnehmer-ID", "user1");
            phone.WaitFor("(AccountCreatorDetailsPage)");
            phone.Type("Host-ID", "EBIXHOST");
            phone.Type("Bankserver (URL)", "https://ebics.samplebank.example/ebics");
            phone.Type("Kunden-ID", "partner1");
            phone.Tap("toolbar");
            SetPasswords(phone);
            phone.WaitFor("(AccountCreatorInitPage)", 60);
            Assert.Contains(BankUploads(phone), f => f.StartsWith("HIA_"));
            Assert.Contains(BankUploads(phone), f => f.StartsWith("INI_"));
            phone.Tap("INI-Brief erstellen");
            // the letter is saved in the app's folder and opened in the phone's PDF viewer
            string letter = Path.Combine(phone.Folder, "INILetter.pdf");
            MainLoop.RunUntil(() => Xamarin.Essentials.ExternalRequests.Items.Contains("Launcher.OpenAsync file " + letter), TimeSpan.FromSeconds(30));
            Assert.Contains("Launcher.OpenAsync file " + letter, Xamarin.Essentials.ExternalRequests.Items);
            Assert.StartsWith("%PDF", File.ReadAllText(letter));
        }

        [Fact]
        public void AccountsOfTheOldAppAreTakenOverFromItsLink()
        {
            var account = new AccountFromJSON
            {
                BankData = new List<BankData> { new BankData { BLZ = new List<string> { "37040044" }, Url = "https://ebics.samplebank.example/ebics", Host = "EBIXHOST", Customer = "PARTNER1", User = "USER1" } },
                Keychain = new[] { "S", "A", "V" }.Select(usage => new Keychain { ASN1KEY = Convert.ToBase64String(KeyCreator.CreateDEREncodedPrivateKey(1024)), Usage = new List<string> { usage } }).ToList(),
            };
            // the old app encrypts with its transport password (PBKDF2, 10 rounds, AES-128-CBC)
            byte[] salt = CryptoHandler.CreateRandomBytes(16), iv = CryptoHandler.CreateRandomBytes(16);
            byte[] key = new PBKDF2().GenerateDerivedKey(16, Encoding.UTF8.GetBytes("Transport#2025"), salt, 10);
            string Crypt(string json) => Uri.EscapeDataString(Convert.ToBase64String(CryptoHandler.AESEncrypt(key, Encoding.UTF8.GetBytes(json), iv, PaddingType.PKCS7)));
            string link = "umappemigration://migrate?accounts=" + Crypt(JsonConvert.SerializeObject(new[] { account })) + "&licenceData=" + Crypt("null")
                + "&salt=" + Uri.EscapeDataString(Convert.ToBase64String(salt)) + "&iv=" + Uri.EscapeDataString(Convert.ToBase64String(iv));
            Environment.SetEnvironmentVariable("PHONE_START_LINK", link);
            try
            {
                using PhoneSession phone = NewPhone();
                phone.Tap("Jetzt übernehmen");
                phone.Tap("Übernahme starten");
                phone.WaitFor("Transportpasswort eingeben");
                phone.Type("entry \"\"", "Transport#2025");
                SetPasswords(phone);
                phone.WaitFor("Übernahme abgeschlossen");
                Finish(phone);
                phone.WaitFor("USER1");
            }
            finally
            {
                Environment.SetEnvironmentVariable("PHONE_START_LINK", null);
            }
        }

        [Fact]
        public void ExportedAccountsAreImportedAgainWithTheTransportPassword()
        {
            using PhoneSession phone = Imported();
            Finish(phone);
            phone.Tap("☰");
            phone.Tap("Einstellungen");
            phone.Tap("Bankzugänge exportieren");
            phone.Type("Transportpasswort", "Export#2025");
            phone.Type("Transportpasswort wiederholen", "Export#2025");
            phone.Tap("Export starten");
            phone.WaitFor("Authentifizierungspasswort ein");
            phone.Type("Authentifizierungspasswort", AuthPassword);
            phone.Tap("OK");
            phone.WaitFor("Signaturpasswort ein");
            phone.Type("Passwort", SignPassword);
            phone.Tap("Unterschreiben");
            // the codes change every half second: read them all off the screen, as the other phone's camera does
            var codes = new SortedDictionary<int, string>();
            MainLoop.RunUntil(() =>
            {
                foreach (string line in phone.Screen.Render().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("qr code ")))
                {
                    AccountSegment page = AccountSegmentMarshaller.Marshall(line.Substring(8));
                    codes[page.CurrentPageNumber] = line.Substring(8);
                }
                return codes.Count > 0 && codes.Count == AccountSegmentMarshaller.Marshall(codes.Values.First()).NumberOfPages;
            }, TimeSpan.FromSeconds(60));
            phone.Tap("Zurück");

            phone.Tap("☰");
            phone.Tap("Bankzugänge");
            phone.Tap("Swipe");
            phone.Tap("image DELETE");
            Scan(phone, codes.Values.Reverse());
            phone.Type("(password)", "Export#2025");
            SetPasswordsAgain(phone);
            phone.WaitFor("1 Bankzugang wurde erfolgreich importiert");
        }

        /// <summary>The passwords are set already: they are entered once.</summary>
        private static void SetPasswordsAgain(PhoneSession phone)
        {
            phone.WaitFor("Authentifizierungspasswort eingeben");
            phone.Type("entry \"\"", AuthPassword);
            phone.WaitFor("(AccountImporterSignPasswordPage)");
            phone.Type("entry \"\"", SignPassword);
        }
    }
}
