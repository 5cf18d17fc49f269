using System.IO;
using Unterschriftenmappe.Tests.Support;
using UMappe.Helpers;
using Xunit;

namespace Unterschriftenmappe.Tests.Jobs.A
{
    /// <summary>Jobs 24, 25, 33-36: the settings page, its entries and switches.</summary>
    [Collection(AppCollection.Name)]
    public class SettingsJobsTests : IClassFixture<ServersFixture>
    {
        [Fact]
        public void EachEntryOfTheSettingsPageOpensItsPage()
        {
            using var phone = LoginJobsTests.LoggedIn();
            LoginJobsTests.Menu(phone, "Einstellungen");
            Assert.DoesNotContain("Bankzugänge exportieren", phone.Screen.Render()); // only with stored portal credentials
            foreach (var (entry, page) in new[] { ("Firmenkundenportal", "(FirmenkundenportalPage)"), ("App-Passwort ändern", "(ChangePasswordPage)"),
                ("Automatische Abmeldung", "(AutomaticLogoutPage)"), ("Authentifizierungspasswort", "(AuthenticationPasswordPage)"), ("Lizenz", "(LicensePage)") })
            {
                phone.Tap(entry);
                phone.WaitFor(page);
                phone.Do("back");
                phone.WaitFor("(SettingsPage)");
            }
        }

        [Fact]
        public void TheChangedAppPasswordLogsInAndTheOldOneNoLonger()
        {
            using var phone = LoginJobsTests.LoggedIn();
            LoginJobsTests.Menu(phone, "Einstellungen");
            phone.Tap("App-Passwort ändern");
            foreach (var (current, changed) in new[] { (LoginJobsTests.Password, "Passwort-2!"), ("Passwort-2!", "Passwort-3!") })
            {
                phone.Type("Aktuelles Passwort", current);
                phone.Type("Neues Passwort", changed);
                phone.Type("Neues Passwort wiederholen", changed);
                phone.Tap("Speichern");
                phone.WaitFor("Ihr App-Passwort wurde geändert.");
                phone.Tap("OK");
            }

            LoginJobsTests.Menu(phone, "Abmelden");
            phone.Type("App-Passwort", "Passwort-2!");
            phone.WaitFor("Das Passwort ist falsch.");
            phone.Tap("OK");
            phone.Type("App-Passwort", "Passwort-3!");
            phone.WaitFor("Aufträge (OrdersPage)");
        }

        [Fact]
        public void WithRefreshAtStartTheOrdersAreFetchedWhenTheAppComesBack()
        {
            using var phone = LoginJobsTests.LoggedIn();
            LoginJobsTests.Menu(phone, "Einstellungen");
            Assert.Contains("switch on", phone.Tap("Aufträge beim Start abrufen"));
            phone.Do("sleep", "resume");
            LoginJobsTests.Menu(phone, "Aufträge");
            // fetching the orders starts by asking for the password
            phone.WaitFor("(DialogPage)");
        }

        [Fact]
        public void LanguageStorageStatisticsAndReset()
        {
            using var phone = LoginJobsTests.LoggedIn();
            LoginJobsTests.Menu(phone, "Einstellungen");
            phone.Tap("Speicherbelegung");
            phone.WaitFor("UmappeDatabase.db3");
            Assert.Contains("Bankzugänge: 0", phone.Screen.Render());
            phone.Tap("OK");

            phone.Tap("\"Englisch\"");
            phone.WaitFor("Reset app");
            Assert.Contains("Log out", phone.Tap("☰"));
            phone.Tap("Settings");
            phone.Tap("Storage usage");
            Assert.Contains("Bank accesses: 0", phone.WaitFor("UmappeDatabase.db3"));
            phone.Tap("OK");

            phone.Tap("Reset app");
            phone.WaitFor("Do you really want to reset the app?");
            phone.Tap("\"Attention\"");
            phone.WaitFor("Repeat app password");
            Assert.False(File.Exists(Path.Combine(phone.Folder, "UmappeDatabase.db3")));
            Assert.Null(Settings.Language);
        }
    }
}
