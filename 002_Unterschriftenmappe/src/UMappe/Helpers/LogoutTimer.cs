/*
 * Counts down an inactivity period in 10-second ticks and logs the app out when it runs out. Start
 * arms one countdown, ResetTimer refills it, StopAutoLogoutTimer lets it lapse without logout, and
 * CheckAutoLogoutTime logs out past a stored deadline or revives the countdown.
 */
using System;
using Xamarin.Forms;

namespace UMappe.Helpers
{
    public static class LogoutTimer
    {
        private static int remainingTime;
        private static bool stopPolling;
        private static bool LogoutTimerStarted = false;
        private static bool timerRunning;

        public static void StartLogoutTimer()
        {
            if (LogoutTimerStarted) return;
            stopPolling = false;
            LogoutTimerStarted = true;
            timerRunning = true;
            // OnExit supplies no seconds, so 300 is used; LockTime 60 gives six ticks, then
            // logout.
            if (Settings.LockTime == (int)LockTimes.OnExit) remainingTime = 300;
            else remainingTime = Settings.LockTime;
            Device.StartTimer(TimeSpan.FromSeconds(10), () =>
            {
                remainingTime -= 10;
                if (remainingTime > 0) return true;
                // Once time is up, a stopped countdown ends without logout and records that no
                // timer is left.
                if (stopPolling) { timerRunning = false; return false; }
                LogoutTimerStarted = false;
                if (Application.Current is App app) app.Logout();
                return false;
            });
        }

        public static void ResetTimer()
        {
            if (!LogoutTimerStarted) return;
            if (Settings.LockTime == (int)LockTimes.OnExit) remainingTime = 300;
            else remainingTime = Settings.LockTime;
        }

        public static void StopAutoLogoutTimer()
        {
            stopPolling = true;
        }

        public static void CheckAutoLogoutTime()
        {
            if (!LogoutTimerStarted) return;
            if (Settings.AutoLogoutTime < DateTime.UtcNow)
            {
                LogoutTimerStarted = false;
                stopPolling = true;
                if (Application.Current is App app) app.Logout();
                return;
            }
            stopPolling = false; // stopped on sleep: back in the foreground the timer logs out again
            // Clearing the flag first lets StartLogoutTimer pass its guard and schedule a fresh
            // timer.
            if (!timerRunning) { LogoutTimerStarted = false; StartLogoutTimer(); }
            else ResetTimer();
        }
    }
}
