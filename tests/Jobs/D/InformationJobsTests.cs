using System;
using System.Linq;
using Unterschriftenmappe.Tests.Jobs.A;
using Unterschriftenmappe.Tests.Support;
using Xamarin.Forms.Internals;
using Xunit;

namespace Unterschriftenmappe.Tests.Jobs.D
{
    /// <summary>The pages of "Kontakt &amp; Informationen", the analytics opt-in and rating the app.</summary>
    [Collection(AppCollection.Name)]
    public class InformationJobsTests : IClassFixture<ServersFixture>
    {
        private readonly ServersFixture servers;

        public InformationJobsTests(ServersFixture servers) => this.servers = servers;

        private static PhoneSession OnInformationPage()
        {
            var phone = LoginJobsTests.LoggedIn();
            LoginJobsTests.Menu(phone, "Kontakt & Informationen");
            return phone;
        }

        private int PageViews() => LicenceJobsTests.Received(servers, "matomo").Split('\n').Count(l => l.Contains("/piwik.php"));

        [Fact]
        public void ContactShowsWhomToAsk()
        {
            using var phone = OnInformationPage();
            phone.Do("tap 2"); // "Kontakt" (the page's title holds the word too)
            phone.WaitFor("Bei Fragen zur App wenden Sie sich bitte an den Support.\nBitte geben Sie bei Anfragen die Versionsnummer der App an.");
        }

        [Fact]
        public void PageViewsReachTheAnalyticsServerOnlyWhileTheUserAgrees()
        {
            using var phone = OnInformationPage();
            phone.Tap("Datenschutz");
            phone.Tap("Anonyme Nutzungsstatistik senden");
            phone.WaitFor("switch off");
            int before = PageViews();
            phone.Tap("Datenschutzerklärung");
            phone.WaitFor("web: https://www.signing-app.example/de");
            phone.Do("back");
            Assert.Equal(before, PageViews());

            phone.Tap("Anonyme Nutzungsstatistik senden");
            phone.Tap("Datenschutzerklärung");
            Assert.True(MainLoop.RunUntil(() => PageViews() > before, TimeSpan.FromSeconds(10)));
            Assert.Contains("PrivacyStatementPage", LicenceJobsTests.Received(servers, "matomo").Split('\n').Last(l => l.Length > 0));
        }

        [Theory]
        [InlineData("Lizenzbedingungen", "web: https://www.signing-app.example/lizenz/")]
        [InlineData("Versionshistorie", "web: https://id.signing-app.example/store/app/de/version.php?id=1_0_0")]
        public void LicenceTermsAndVersionHistoryShowTheirPage(string entry, string shown)
        {
            using var phone = OnInformationPage();
            phone.Tap(entry);
            phone.WaitFor(shown);
        }

        [Fact]
        public void TheImprintOpensHomepageMailAndTheEuDisputeResolution()
        {
            using var phone = OnInformationPage();
            phone.Tap("Impressum");
            Assert.Contains("(opened) Launcher.OpenAsync https://www.valvarix.de/", phone.Tap("label.80-5002"));
            Assert.Contains("(opened) Launcher.OpenAsync mailto:support@valvarix.de", phone.Tap("label.80-5004"));
            Assert.Contains("(opened) Launcher.OpenAsync https://ec.europa.eu/consumers/odr/", phone.Tap("label.80-5008"));
        }

        [Fact]
        public void ARatingReachesTheStatisticsServerAndAGoodOneOpensTheStore()
        {
            using var phone = OnInformationPage();
            phone.Tap("App bewerten");
            phone.Do("tap " + (phone.Number("star_empty.png") + 1));
            phone.Type("Warum", "Zu viele Schritte");
            phone.Tap("Feedback senden");
            phone.WaitFor("Vielen Dank für Ihre Bewertung.");
            phone.Tap("OK");
            Assert.Contains("\"rating\":2,\"feedback\":\"Zu viele Schritte\"", LicenceJobsTests.Received(servers, "survey"));

            phone.Tap("App bewerten");
            phone.Do("tap " + (phone.Number("star_empty.png") + 4));
            Assert.Contains("(opened) Browser.OpenAsync https://play.google.com/store/apps/details?id=de.orange.mappe", phone.Tap("Im Store bewerten"));
            Assert.Contains("\"rating\":5,\"feedback\":\"\"", LicenceJobsTests.Received(servers, "survey"));
        }
    }
}
