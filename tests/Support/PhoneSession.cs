using System;
using System.IO;
using System.Threading;
using PhoneScreen;
using UMappe.Helpers;
using Xamarin.Forms.Internals;
using Xunit;

// The app, the kernel's bank folder and the phone's settings are process-wide: the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Unterschriftenmappe.Tests.Support
{
    /// <summary>Tests that start the app (one app per process at a time: Application.Current and the main loop are static).</summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class AppCollection
    {
        public const string Name = "App";
    }

    /// <summary>
    /// A freshly installed app on a phone of its own (own data folder and bank folder), started as example/ starts it
    /// (MainActivity: create, start, resume) and used through the text screen, as a user does.
    /// </summary>
    public sealed class PhoneSession : IDisposable
    {
        private static readonly string[] Settings = { "PHONE_DATA_DIR", "BANKING_KERNEL_BANK_DIR", "XDG_DOCUMENTS_DIR", "PHONE_INSTALLED_PACKAGES" };
        private readonly string[] previous = Array.ConvertAll(Settings, Environment.GetEnvironmentVariable);
        private readonly SynchronizationContext testContext = SynchronizationContext.Current;

        public PhoneSession(string folder = null)
        {
            Folder = folder ?? Path.Combine(Path.GetTempPath(), "umappe-phone-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("PHONE_DATA_DIR", Folder);
            Environment.SetEnvironmentVariable("BANKING_KERNEL_BANK_DIR", Path.Combine(Folder, "bank"));
            Screen = new Screen(TextReader.Null, new StringWriter()) { Activity = Example.Program.StartApp() };
            Screen.Settle();
        }

        /// <summary>The phone's data folder (app data, preferences, secure storage, database, the kernel's bank folder "bank").</summary>
        public string Folder { get; }

        public Screen Screen { get; }

        /// <summary>Runs the commands one after the other (each waits until the app settles) and returns the screen then shown.</summary>
        public string Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Screen.Execute(command);
                Assert.Null(Screen.LastError);
            }
            return Screen.Render();
        }

        /// <summary>Taps the control whose line on the screen holds the text.</summary>
        public string Tap(string text) => Do("tap " + Number(text));

        /// <summary>Types into the entry whose line on the screen (or the line above it) holds the text.</summary>
        public string Type(string text, string value) => Do("type " + Number(text) + " " + value);

        public int Number(string text)
        {
            int number = Screen.NumberOf(text);
            Assert.True(number > 0, "not on the screen: " + text + "\n" + Screen.Render());
            return number;
        }

        /// <summary>Waits (pumping the app) until the screen shows the text.</summary>
        public string WaitFor(string text, int seconds = 30)
        {
            // the screen that showed it (what the app posted or opened is shown once)
            string shown = "";
            MainLoop.RunUntil(() => (shown = Screen.Render()).Contains(text), TimeSpan.FromSeconds(seconds));
            Assert.True(shown.Contains(text), "not shown: " + text + "\n" + shown);
            return shown;
        }

        /// <summary>A new phone's first start: the app password is set (typed twice) and the start alerts are answered.</summary>
        public string SetFirstAppPassword(string password = "Passwort-1!")
        {
            Type("App-Passwort", password);
            Do("type " + Screen.NumberOf("App-Passwort wiederholen") + " " + password);
            return WaitFor("Bankzugänge");
        }

        public void Dispose()
        {
            foreach (PendingAlert alert in Alerts.Pending)
            {
                alert.Dismiss();
            }
            // the app's process ends with the phone: the logout timer's static state is stopped as after the lock time, and the
            // main loop's timers and queued work are dropped, so that the next phone's app starts its own timer
            UMappe.Helpers.Settings.AutoLogoutTime = DateTime.MinValue;
            LogoutTimer.CheckAutoLogoutTime();
            MainLoop.Reset();
            // the test's thread was the phone's main thread: it goes back to the test runner
            SynchronizationContext.SetSynchronizationContext(testContext);
            for (int i = 0; i < Settings.Length; i++)
            {
                Environment.SetEnvironmentVariable(Settings[i], previous[i]);
            }
        }
    }
}
