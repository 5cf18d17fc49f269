using System;
using Unterschriftenmappe.Tests.Support;
using UMappe.Helpers;
using Xamarin.Forms.Internals;
using Xunit;

namespace Unterschriftenmappe.Tests.Jobs.A
{
    /// <summary>The lock time chosen on the automatic logout page logs out when the app comes back after it, not before.</summary>
    [Collection(AppCollection.Name)]
    public class LockTimeTests : IClassFixture<ServersFixture>
    {
        [Fact]
        public void BackAfterTheLockTimeTheLoginPageShows()
        {
            using var phone = LoginJobsTests.LoggedIn();
            LoginJobsTests.Menu(phone, "Einstellungen");
            phone.Tap("Automatische Abmeldung");
            phone.Tap("1 Minute");
            MainLoop.RunUntil(() => Settings.LockTime == 60, TimeSpan.FromSeconds(10));
            Assert.Equal(60, Settings.LockTime);
            phone.Do("sleep", "resume");
            Assert.Contains("(AutomaticLogoutPage)", phone.Screen.Render());

            phone.Tap("Sofort");
            MainLoop.RunUntil(() => Settings.LockTime == (int)LockTimes.OnExit, TimeSpan.FromSeconds(10));
            phone.Do("sleep");
            // the phone lies in the background until the lock time has passed
            MainLoop.RunUntil(() => Settings.AutoLogoutTime < DateTime.UtcNow, TimeSpan.FromSeconds(10));
            phone.Do("resume");
            phone.WaitFor("Bitte melden Sie sich mit Ihrem App-Passwort an.");
        }

        [Fact]
        public void AfterABackgroundVisitTheLockTimeStillLogsOutInTheForeground()
        {
            using var phone = LoginJobsTests.LoggedIn();
            Settings.LockTime = 10;
            phone.Do("sleep", "resume");
            Assert.Contains("(BankAccountsPage)", phone.Screen.Render());
            DateTime resumed = DateTime.UtcNow;
            phone.WaitFor("(LoginPage)");
            Assert.True(DateTime.UtcNow - resumed >= TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void BackBeforeTheLockTimeAfterTheTimerRanOutInTheBackgroundTheLockTimeStillLogsOut()
        {
            using var phone = LoginJobsTests.LoggedIn();
            Settings.LockTime = 20;
            phone.Do("sleep", "resume");
            // idle for one tick of the timer (every 10 s), then in the background until the next tick has run the timer out
            MainLoop.RunUntil(() => false, TimeSpan.FromSeconds(10.5));
            phone.Do("sleep");
            MainLoop.RunUntil(() => false, TimeSpan.FromSeconds(10));
            Assert.True(Settings.AutoLogoutTime > DateTime.UtcNow);
            phone.Do("resume");
            Assert.Contains("(BankAccountsPage)", phone.Screen.Render());
            phone.WaitFor("(LoginPage)");
        }
    }
}
