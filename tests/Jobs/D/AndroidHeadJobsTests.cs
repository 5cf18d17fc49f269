using System;
using Android.Content;
using Unterschriftenmappe.Tests.Jobs.A;
using Unterschriftenmappe.Tests.Support;
using UMappe.Helpers;
using Xunit;

namespace Unterschriftenmappe.Tests.Jobs.D
{
    /// <summary>What reaches the app through Android: the old app's migration link, a push message, the old app installed.</summary>
    [Collection(AppCollection.Name)]
    public class AndroidHeadJobsTests
    {
        /// <summary>A setting of the phone (environment variable) while the test runs.</summary>
        private sealed class PhoneSetting : IDisposable
        {
            private readonly string name, previous;

            public PhoneSetting(string name, string value)
            {
                this.name = name;
                previous = Environment.GetEnvironmentVariable(name);
                Environment.SetEnvironmentVariable(name, value);
            }

            public void Dispose() => Environment.SetEnvironmentVariable(name, previous);
        }

        [Fact]
        public void TheMigrationLinkOfTheOldAppLeadsToTheMigrationQuestion()
        {
            using var link = new PhoneSetting("PHONE_START_LINK", "umappemigration://de.melvovan.umappemigration?accounts=QUNDT1VOVFM%3D&licenceData=TElDRU5DRQ%3D%3D&salt=U0FMVA%3D%3D&iv=SVY%3D");
            using var phone = LoginJobsTests.LoggedIn();
            phone.WaitFor("Möchten Sie Ihre Bankzugänge aus der bisherigen Unterschriften-App übernehmen?");
            Assert.Equal("QUNDT1VOVFM=", Settings.MigrationData.CryptedJsonData);
            Assert.Equal("SVY=", Settings.MigrationData.InitializationVector);
            phone.Tap("Jetzt übernehmen");
            phone.WaitFor("(AccountMigratorStartPage)");
        }

        [Fact]
        public void AMigrationLinkWhileTheAppRunsIsTakenOver()
        {
            using var phone = LoginJobsTests.LoggedIn();
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("umappemigration://de.melvovan.umappemigration?accounts=TkVX"));
            intent.PutExtra("accounts", "TkVX");
            phone.Screen.Activity.PerformNewIntent(intent);
            Assert.Equal("TkVX", Settings.MigrationData?.CryptedJsonData);
        }

        [Fact]
        public void TheInstalledOldAppIsDetectedAndOpenedOnRequest()
        {
            using var installed = new PhoneSetting("PHONE_INSTALLED_PACKAGES", "com.melvovan.umappe.sparkasse");
            using var phone = LoginJobsTests.LoggedIn();
            phone.WaitFor("Die bisherige Unterschriften-App ist auf Ihrem Gerät installiert.");
            Assert.Contains("(started app) com.melvovan.umappe.sparkasse", phone.Tap("Bisherige App öffnen und Übernahme starten"));
        }

        [Fact]
        public void APushOfThePortalOpensTheOrdersOfThePortal()
        {
            using var phone = LoginJobsTests.LoggedIn();
            Push(phone);
            Assert.Null(StartParams.OrdersPageViewModelSelectedOriginByNotification); // push is off
            Settings.UsePushMessages = true; // the settings' switch
            Push(phone);
            Assert.Equal("FKP", StartParams.OrdersPageViewModelSelectedOriginByNotification);
            LoginJobsTests.Menu(phone, "Aufträge");
            Assert.Null(StartParams.OrdersPageViewModelSelectedOriginByNotification);
        }

        private static void Push(PhoneSession phone) =>
            phone.Screen.Execute("push {\"title\":\"Unterschriftenmappe\",\"payload\":\"{\\\"ordner\\\":\\\"Postausgang\\\"}\"}");
    }
}
