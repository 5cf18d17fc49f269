using System;
using System.IO;
using System.Text;
using Plugin.InAppBilling;
using Unterschriftenmappe.Tests.Jobs.A;
using Unterschriftenmappe.Tests.Jobs.B;
using Unterschriftenmappe.Tests.Support;
using UMappe.Entities;
using UMappe.Helpers;
using Xunit;

namespace Unterschriftenmappe.Tests.Jobs.D
{
    /// <summary>The licence page (status, trial days, a code for the licence server) and buying the subscription.</summary>
    [Collection(AppCollection.Name)]
    public class LicenceJobsTests : IClassFixture<ServersFixture>
    {
        private readonly ServersFixture servers;

        public LicenceJobsTests(ServersFixture servers) => this.servers = servers;

        /// <summary>A phone with a bank account whose trial has begun, on the licence page.</summary>
        internal static PhoneSession OnLicencePage()
        {
            var phone = LoginJobsTests.LoggedIn();
            OrderAccounts.SetPasswordsAndStartTrial();
            OrderAccounts.AddEbicsAccount();
            LoginJobsTests.Menu(phone, "Einstellungen");
            phone.Tap("Lizenz");
            return phone;
        }

        internal static string Received(ServersFixture servers, string service)
        {
            string file = Path.Combine(servers.Data, "received", service + ".jsonl");
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        [Fact]
        public void ALicenceCodeIsRefusedByTheLicenceServerAndTheTrialDaysAreShown()
        {
            using var phone = OnLicencePage();
            phone.WaitFor($"Ihr Testzeitraum endet am {DateTime.Today.AddDays(10):dd.MM.yyyy}.");

            phone.Type("entry \"\"", "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY");
            phone.WaitFor("Der Lizenzcode ist ungültig");
            Assert.Contains("\"keyOrBen\":\"ABCDE-FGHIJ-KLMNO-PQRST-UVWXY\"", Received(servers, "lms"));
            Assert.Equal(LicenseType.Trial, Settings.License.Type);
        }

        [Fact]
        public void BuyingFailsUnpaidRestoreFindsNoneAndOnlyAPurchaseInTheStoreActivatesTheSubscription()
        {
            using var phone = OnLicencePage();
            phone.Tap("Lizenz kaufen");
            phone.Tap("9,99 €/Jahr");
            phone.WaitFor("Der Kauf konnte nicht abgeschlossen werden.");
            phone.Tap("OK");
            phone.Tap("Kauf wiederherstellen");
            phone.WaitFor("Es wurde kein Kauf gefunden");
            phone.Tap("OK");
            Assert.Equal(LicenseType.Trial, Settings.License.Type);

            // the user has bought the subscription in the store (the test's own purchase)
            string id = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"xcGPA-4711\"}"));
            CrossInAppBilling.SetPurchaseForTest(new InAppBillingPurchase
            {
                ProductId = "orange_mappe_subscription_yearly",
                State = PurchaseState.Purchased,
                PurchaseToken = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"developerPayload\":\"subscriptionId=" + id + "\"}")),
                TransactionDateUtc = DateTime.UtcNow,
            });
            try
            {
                phone.Do("back");
                phone.Tap("Lizenz kaufen");
                phone.Tap("9,99 €/Jahr");
                phone.WaitFor("Vielen Dank für Ihren Kauf.");
                phone.Tap("OK");
                Assert.Contains("button \"Ihr Abonnement ist aktiv.\" (disabled)", phone.Screen.Render());
                Assert.Equal(LicenseType.Premium, Settings.License.Type);
                Assert.Contains("CD_ID_DE_BD_GPA-4711", Received(servers, "statistics"));

                phone.Do("back", "back");
                phone.Tap("Lizenz");
                phone.WaitFor("Ihr Abonnement ist gültig bis " + DateTime.UtcNow.AddYears(1).Date.ToString("d"));
            }
            finally
            {
                CrossInAppBilling.ClearPurchasesForTest();
            }
        }
    }
}
