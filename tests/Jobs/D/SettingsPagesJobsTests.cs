using System;
using System.IO;
using Prism;
using Prism.Ioc;
using Unterschriftenmappe.Tests.Jobs.A;
using Unterschriftenmappe.Tests.Jobs.B;
using Unterschriftenmappe.Tests.Support;
using UMappe.Helpers;
using UMappe.Services.Security.Authentication;
using Xamarin.Forms.Internals;
using Xunit;

namespace Unterschriftenmappe.Tests.Jobs.D
{
    /// <summary>Jobs 27, 31 and 32: the authentication password, the portal login and push notifications of the settings.</summary>
    [Collection(AppCollection.Name)]
    public class SettingsPagesJobsTests : IClassFixture<ServersFixture>
    {
        private readonly ServersFixture servers;

        public SettingsPagesJobsTests(ServersFixture servers) => this.servers = servers;

        private static ICredentialService Credentials => PrismApplicationBase.Current.Container.Resolve<ICredentialService>();

        [Fact]
        public void OnlyTheRightAuthenticationPasswordIsSavedAndItIsForgottenWhenSwitchedOff()
        {
            using var phone = LoginJobsTests.LoggedIn();
            OrderAccounts.SetPasswordsAndStartTrial();
            LoginJobsTests.Menu(phone, "Einstellungen");
            phone.Tap("Authentifizierungspasswort");
            Assert.Contains("[3] switch off (disabled)", phone.Screen.Render()); // biometrics: the phone has no sensor

            phone.Type("entry \"\"", "Falsch-1!");
            phone.Tap("Passwort speichern");
            phone.WaitFor("Das Passwort konnte nicht gespeichert werden");
            phone.Tap("OK");
            Assert.False(Credentials.DoCredentialExist(ICredentialService.CREDENTIAL_HEADER_AUTHENTICATION));

            phone.Type("(password)", OrderAccounts.AuthPassword);
            phone.Tap("Passwort speichern");
            phone.WaitFor("(read-only)");
            Assert.Equal(OrderAccounts.AuthPassword, Credentials.AuthenticationPassword);
            phone.Do("back");
            phone.Tap("Authentifizierungspasswort");
            Assert.Contains("[4] switch on", phone.Screen.Render());

            phone.Tap("Passwort speichern");
            phone.WaitFor("[4] switch off");
            Assert.False(Credentials.DoCredentialExist(ICredentialService.CREDENTIAL_HEADER_AUTHENTICATION));
        }

        [Fact]
        public void ThePortalLoginIsCheckedAtThePortalAndShowOnlyMarkedIsKept()
        {
            using var phone = LoginJobsTests.LoggedIn();
            LoginJobsTests.Menu(phone, "Einstellungen");
            phone.Tap("Firmenkundenportal");
            phone.Type("Benutzerkennung", "mueller.admin");
            phone.Type("Passwort", "Falsch#2025");
            phone.Type("Bankleitzahl", "37040044");
            phone.Tap("Zugangsdaten prüfen");
            phone.WaitFor("Die Anmeldung am Firmenkundenportal ist fehlgeschlagen.");
            phone.Tap("OK");

            phone.Type("Passwort", "Mappe#2025");
            phone.Tap("Zugangsdaten prüfen");
            phone.WaitFor("Die Anmeldung am Firmenkundenportal war erfolgreich.");
            phone.Tap("OK");
            phone.Tap("Nur markierte Aufträge anzeigen");
            Assert.True(Settings.FKPShowOnlyMarked);

            phone.Do("back");
            phone.Tap("Firmenkundenportal");
            Assert.Contains("entry \"mueller.admin\"", phone.Screen.Render());
            Assert.Contains("switch on", phone.Screen.Render());
        }

        [Fact]
        public void PushOnRegistersAtThePortalAndAPushOfNewOrdersShowsANotification()
        {
            using var phone = LoginJobsTests.LoggedIn();
            OrderAccounts.SetPasswordsAndStartTrial();
            OrderAccounts.AddEbicsAccount();
            OrderAccounts.ImportFkpAccounts(servers.Data);
            Credentials.AuthenticationPassword = OrderAccounts.AuthPassword; // saved on the authentication password page
            Android.App.NotificationManager.FromContext(null).CancelAll();
            LoginJobsTests.Menu(phone, "Einstellungen");

            phone.Tap("Push-Benachrichtigungen");
            phone.WaitFor("Möchten Sie Push-Benachrichtigungen aktivieren?");
            phone.Tap("Datenschutz");
            for (int i = 0; i < 2; i++)
            {
                phone.WaitFor("Bitte geben Sie Ihr App-Passwort ein.");
                phone.Type("(password)", LoginJobsTests.Password);
            }
            phone.WaitFor("Push-Benachrichtigungen\n[3] switch on");
            string portal = File.ReadAllText(Path.Combine(servers.Data, "fkp", "zugaenge.json"));
            Assert.Contains("\"push\": \"AKTIV\"", portal);
            Assert.Contains("\"pushtoken\": \"" + WindowsAzure.Messaging.NotificationHubs.NotificationHub.PushChannel + "\"", portal);

            phone.Screen.Execute("push {\"title\":\"Neue Aufträge\"}");
            phone.WaitFor("(notification) Neue Aufträge: Es liegen 2 neue Aufträge zur Unterschrift vor.");

            // switched off, the push configuration is sent again, inactive
            phone.Tap("Push-Benachrichtigungen");
            string zugaenge = Path.Combine(servers.Data, "fkp", "zugaenge.json");
            MainLoop.RunUntil(() => File.ReadAllText(zugaenge).Contains("\"push\": \"INAKTIV\""), TimeSpan.FromSeconds(30));
            Assert.Contains("\"push\": \"INAKTIV\"", File.ReadAllText(zugaenge));
        }
    }
}
