using System.IO;
using Unterschriftenmappe.Tests.Support;
using UMappe.Helpers;
using Xunit;

namespace Unterschriftenmappe.Tests.Jobs.A
{
    /// <summary>Login page, first app password, login (wrong and right), biometrics without a sensor, logout.</summary>
    [Collection(AppCollection.Name)]
    public class LoginJobsTests : IClassFixture<ServersFixture>
    {
        internal const string Password = "Passwort-1!";

        /// <summary>A new phone whose first app password is set, on the bank accounts page (the start alert answered).</summary>
        internal static PhoneSession LoggedIn()
        {
            var phone = new PhoneSession();
            phone.SetFirstAppPassword(Password);
            phone.Tap("OK");
            return phone;
        }

        internal static string Menu(PhoneSession phone, string entry)
        {
            phone.Tap("☰");
            return phone.Tap(entry);
        }

        [Fact]
        public void FirstPasswordMustBeStrongThenLogoutAndLoginOnlyWithIt()
        {
            using var phone = new PhoneSession();
            Assert.Contains("Legen Sie ein App-Passwort fest", phone.Screen.Render());
            phone.Type("App-Passwort", "passwort1!");
            string shown = phone.Do("type " + phone.Number("App-Passwort wiederholen") + " passwort1!");
            Assert.Contains("✗ mindestens 1 Großbuchstabe", shown);
            Assert.Contains("button \"Anmelden\" (disabled)", shown);
            Assert.False(File.Exists(Path.Combine(phone.Folder, "UmappeDatabase.db3")));

            phone.SetFirstAppPassword(Password);
            phone.Tap("OK");
            Menu(phone, "Abmelden");
            phone.WaitFor("Bitte melden Sie sich mit Ihrem App-Passwort an.");
            Assert.DoesNotContain("App-Passwort wiederholen", phone.Screen.Render());

            phone.Type("App-Passwort", "Passwort-2!");
            phone.WaitFor("Das Passwort ist falsch. Bitte versuchen Sie es erneut.");
            phone.Tap("OK");
            phone.Type("App-Passwort", Password);
            phone.WaitFor("Aufträge (OrdersPage)");
            Assert.Equal(0, Settings.FalsePasswordCounter);
        }

        [Fact]
        public void FiveWrongPasswordsDeleteAllDataOfTheApp()
        {
            using var phone = LoggedIn();
            Menu(phone, "Abmelden");
            for (int i = 1; i <= 5; i++)
            {
                phone.Type("App-Passwort", "Falsch-" + i + "!");
                phone.WaitFor(i < 4 ? "Bitte versuchen Sie es erneut." : i == 4 ? "Sie haben noch einen Versuch" : "Alle Daten der App wurden gelöscht.");
                phone.Tap("OK");
            }
            phone.WaitFor("App-Passwort wiederholen");
            Assert.False(File.Exists(Path.Combine(phone.Folder, "UmappeDatabase.db3")));
            Assert.Equal(0, Settings.FalsePasswordCounter);
        }

        [Fact]
        public void WithoutABiometricSensorOnlyThePasswordLogsIn()
        {
            using var phone = new PhoneSession();
            // no offer to set up biometrics after the first password: the alert on top is the bank accounts page's
            Assert.Contains("Bankzugänge übernehmen", phone.SetFirstAppPassword(Password));
            Assert.False(Settings.UseBiometricAuth);
            phone.Tap("OK");
            Menu(phone, "Einstellungen");
            Assert.Contains("switch off (disabled)", phone.Tap("App-Passwort ändern"));

            Menu(phone, "Abmelden");
            string login = phone.WaitFor("Bitte melden Sie sich mit Ihrem App-Passwort an.");
            Assert.DoesNotContain("fingerprint", login);
            phone.Type("App-Passwort", Password);
            phone.WaitFor("Aufträge (OrdersPage)");
        }
    }
}
