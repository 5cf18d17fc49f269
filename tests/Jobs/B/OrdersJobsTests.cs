using System;
using System.IO;
using System.Linq;
using Prism;
using Prism.Ioc;
using Unterschriftenmappe.Tests.Support;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Services.Provider;
using Xamarin.Forms.Internals;
using Xunit;

namespace Unterschriftenmappe.Tests.Jobs.B
{
    /// <summary>
    /// On the orders page of a phone with an EBICS account (kernel bank folder) and the FKP accounts of the portal:
    /// list, filter and select orders, confirm new FKP bank keys, order details, sign, reject and mark orders; and the licence
    /// (trial) gate before signing.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class OrdersJobsTests : IClassFixture<ServersFixture>
    {
        private readonly ServersFixture servers;

        public OrdersJobsTests(ServersFixture servers)
        {
            this.servers = servers;
            // every test starts with the portal's sample orders
            File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "fkp", "orders.json"), PortalFile("orders.json"), true);
        }

        private string PortalFile(string name) => Path.Combine(servers.Data, "fkp", name);

        private string Portal(string name) => File.Exists(PortalFile(name)) ? File.ReadAllText(PortalFile(name)) : "";

        /// <summary>A phone with the accounts, on the orders page.</summary>
        private PhoneSession PhoneWithAccounts()
        {
            var phone = new PhoneSession();
            phone.SetFirstAppPassword();
            OrderAccounts.SetPasswordsAndStartTrial();
            OrderAccounts.AddEbicsAccount();
            OrderAccounts.ImportFkpAccounts(servers.Data);
            phone.Tap("button \"OK\"");
            return phone;
        }

        /// <summary>The orders of one origin ("Firmenkundenportal" or "EBICS"), fetched with the authentication password.</summary>
        private PhoneSession OrdersOf(string origin, string shownOrder)
        {
            var phone = PhoneWithAccounts();
            phone.Tap("menu");
            phone.Tap("Aufträge");
            phone.Tap("Filter");
            phone.Tap(phone.Screen.Render().Contains($"\"{origin}\" (disabled)") ? "Aktualisieren" : origin);
            phone.WaitFor("Authentifizierungspasswort");
            phone.Type("Authentifizierungspasswort", OrderAccounts.AuthPassword);
            phone.Tap("button \"OK\"");
            if (phone.Screen.Render().Contains("switch on"))
            {
                phone.Tap("Nur markierte");
            }
            Settled(phone, shownOrder);
            return phone;
        }

        /// <summary>Waits until the list is no longer refreshing and shows the text.</summary>
        private static string Settled(PhoneSession phone, string text)
        {
            MainLoop.RunUntil(() => !phone.Screen.Render().Contains("(busy)") && phone.Screen.Render().Contains(text), TimeSpan.FromSeconds(30));
            Assert.DoesNotContain("(busy)", phone.Screen.Render());
            return phone.WaitFor(text);
        }

        private static void Select(PhoneSession phone, string order) => phone.Do("tap " + (phone.Number(order) - 1));

        private static string Slide(PhoneSession phone, string direction, string signPassword)
        {
            phone.Do("slide " + phone.Number("slide:") + " " + direction);
            phone.Type("Passwort", signPassword);
            return phone.Tap("Unterschreiben");
        }

        [Fact]
        public void ListsTheOrdersOfEachOrigin_FiltersTheMarkedOnes_AndSelectsAll()
        {
            using var phone = OrdersOf("Firmenkundenportal", "A1B2");
            Assert.Contains("A1B3", phone.Screen.Render());

            phone.Tap("Nur markierte");
            Assert.DoesNotContain("A1B3", Settled(phone, "A1B2"));
            phone.Tap("Nur markierte");
            Settled(phone, "A1B3");

            phone.Tap("EBICS");
            string shown = Settled(phone, "A0B2");
            Assert.Contains("A0B1", shown);
            Assert.DoesNotContain("A1B2", shown);
            Assert.Contains("Unterschriften: 1 / 2", shown);

            shown = phone.Tap("Alle auswählen");
            Assert.Equal(2, shown.Split('✓').Length - 1);
            Assert.Contains("slide:", shown);
            Assert.DoesNotContain("✓", phone.Tap("Alle auswählen"));
        }

        [Fact]
        public void ConfirmsTheNewBankKeysOfAnFkpAccount()
        {
            using var phone = PhoneWithAccounts();
            phone.Do("sleep", "resume");
            phone.Tap("menu");
            phone.Tap("Aufträge");
            phone.WaitFor("liegen neue Bankschlüssel vor");
            phone.Tap("Ja");
            phone.Type("Authentifizierungspasswort", OrderAccounts.AuthPassword);
            phone.Tap("button \"OK\"");
            phone.WaitFor("Stimmen die Hashwerte überein?");
            phone.Tap("Bestätigen");

            var accounts = PrismApplicationBase.Current.Container.Resolve<IAccountProvider>();
            MainLoop.RunUntil(() => accounts.GetAllAccounts().Single(a => a.Origin == Origin.FKP).BankKeysConfirmedByUser, TimeSpan.FromSeconds(30));
            AccountEntity fkp = accounts.GetAllAccountsWithNoUserKeys().Single(a => a.Origin == Origin.FKP);
            Assert.True(fkp.BankKeysConfirmedByUser);
            Assert.NotNull(fkp.GetKey(UMappe.Models.KeyType.PublicBankAuthenticationKey));
        }

        [Fact]
        public void ShowsTheOrderDetailsAndTheTransactionsOfItsPain001File()
        {
            using var phone = OrdersOf("Firmenkundenportal", "A1B2");
            phone.Tap("A1B2");
            string shown = phone.WaitFor("Teilnehmer-ID");
            Assert.Contains("Firmenkundenportal", shown);
            Assert.Contains("14.03.2025 09:30", shown);

            phone.Tap("2 Transaktionen");
            shown = phone.WaitFor("Schmidt Logistik KG");
            Assert.Contains("Stahlhandel Nord GmbH · 1250.00 · EUR · Verwendungszweck · Rechnung 2025-0311 Stahlprofile · IBAN · DE34200505501234567890 · Bankleitzahl · HASPDEHHXXX", shown);
            Assert.Contains("500.00 · EUR · Verwendungszweck · Frachtkosten Maerz 2025 Kd-Nr 44817", shown);
            Assert.Contains("Auftraggeber · Mueller Maschinenbau GmbH · IBAN · DE89370400440532013000", shown);
        }

        [Fact]
        public void SignsAnOrderWithTheSignaturePassword_NotWithAWrongOne()
        {
            using var phone = OrdersOf("Firmenkundenportal", "A1B2");
            Select(phone, "A1B2");
            Slide(phone, "right", "Falsch-1!");
            phone.WaitFor("Das Passwort ist falsch.");
            phone.Tap("button \"OK\"");
            Assert.Contains("FKP-2025-000101", Portal("orders.json"));

            Slide(phone, "right", OrderAccounts.SignPassword);
            phone.WaitFor("Der Auftrag wurde erfolgreich unterschrieben.");
            phone.Tap("Schließen");
            Assert.DoesNotContain("A1B2", Settled(phone, "A1B3"));
            Assert.DoesNotContain("FKP-2025-000101", Portal("orders.json"));
            Assert.Matches("\"auftragid\": \"FKP-2025-000101\",\\s*\"signaturstatus\": \"T\",\\s*\"signatur\": \"[^\"]+\"", Portal("signatures.json"));
        }

        [Fact]
        public void RejectsAnEbicsOrderFromTheList()
        {
            using var phone = OrdersOf("EBICS", "A0B1");
            Select(phone, "A0B1");
            Slide(phone, "left", OrderAccounts.SignPassword);
            phone.WaitFor("Der Auftrag wurde storniert.");
            phone.Tap("Schließen");
            Assert.DoesNotContain("A0B1", Settled(phone, "A0B2"));
            Assert.Single(Directory.GetFiles(Path.Combine(phone.Folder, "bank"), "HVS_*.dat"));
        }

        [Fact]
        public void MarksAnOrderOnItsDetailsPage()
        {
            using var phone = OrdersOf("Firmenkundenportal", "A1B3");
            phone.Tap("A1B3");
            phone.WaitFor("Teilnehmer-ID");
            Slide(phone, "right", OrderAccounts.SignPassword);
            phone.WaitFor("Der Auftrag wurde storniert.");
            phone.Tap("Schließen");
            Assert.DoesNotContain("A1B3", Settled(phone, "A1B2"));
            Assert.Matches("\"auftragid\": \"FKP-2025-000102\",\\s*\"signaturstatus\": \"A\"", Portal("signatures.json"));
        }

        [Fact]
        public void AfterTheTrialWithoutLicenceNoOrderIsSigned()
        {
            using var phone = OrdersOf("Firmenkundenportal", "A1B2");
            Settings.TrialLicenseStartDate = DateTime.Today.AddDays(-11);
            Select(phone, "A1B2");
            phone.Do("slide " + phone.Number("slide:") + " right");
            string shown = phone.WaitFor("Testzeitraum abgelaufen");
            Assert.DoesNotContain("Signaturpasswort", shown);
            phone.Tap("button \"OK\"");
            Assert.Contains("FKP-2025-000101", Portal("orders.json"));
        }
    }
}
