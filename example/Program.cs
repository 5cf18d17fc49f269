// Plays the phone, and nothing more: the phone's settings (environment variables, see README), the app's data folder,
// the Android head's MainActivity run through its life cycle (create, start, resume), then the text screen.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using Android.Content;
using PhoneScreen;
using UMappe.Droid;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            // what the app writes on the console goes to the phone's log (Android: logcat), not onto the screen
            TextWriter screen = Console.Out;
            string data = Path.GetFullPath(Setting("PHONE_DATA_DIR", ".phone"));
            Directory.CreateDirectory(data);
            Console.SetOut(new StreamWriter(Path.Combine(data, "logcat.txt"), true) { AutoFlush = true });
            MainActivity activity = StartApp();
            new Screen(Console.In, screen) { Activity = activity }.Run();
        }

        /// <summary>The phone starts the app: settings not given are set to this phone's, then MainActivity is created, started and resumed.</summary>
        public static MainActivity StartApp()
        {
            string data = Path.GetFullPath(Setting("PHONE_DATA_DIR", ".phone"));
            Environment.SetEnvironmentVariable("PHONE_DATA_DIR", data);
            Directory.CreateDirectory(data);
            Setting("PHONE_PACKAGE_NAME", "Orange.Mappe.de");
            // the servers the app talks to (stubs/Servers) on this machine
            Setting("UMAPPE_SERVER_URL", "http://127.0.0.1:5080/");
            Setting("PHONE_ANDROID_ID", "6f1c2b9e8a4d3057");
            Setting("PHONE_USER_AGENT", "Dalvik/2.1.0 (Linux; U; Android 13; Pixel 7 Build/TQ3A.230805.001)");
            string bank = Setting("BANKING_KERNEL_BANK_DIR", Path.Combine(data, "bank"));
            if (!Directory.Exists(bank))
            {
                Directory.CreateDirectory(bank);
                foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "bank")))
                {
                    File.Copy(file, Path.Combine(bank, Path.GetFileName(file)));
                }
            }
            setenv("BANKING_KERNEL_BANK_DIR", bank, 1);
            if (CultureInfo.CurrentUICulture.Name.Length == 0)
            {
                // the phone's language (LANG=C gives the invariant culture, which no phone has)
                CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("de-DE");
            }

            var activity = new MainActivity();
            string link = Environment.GetEnvironmentVariable("PHONE_START_LINK");
            if (!string.IsNullOrEmpty(link))
            {
                // another app opens this one with a link (the old signature app: umappemigration://...?accounts=..&salt=..):
                // the intent carries the link and its query parameters as extras
                activity.Intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(link));
                foreach (string parameter in new Uri(link).Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] pair = parameter.Split('=', 2);
                    activity.Intent.PutExtra(Uri.UnescapeDataString(pair[0]), Uri.UnescapeDataString(pair.Length > 1 ? pair[1] : ""));
                }
            }
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            return activity;
        }

        private static string Setting(string name, string value)
        {
            string given = Environment.GetEnvironmentVariable(name);
            if (string.IsNullOrEmpty(given))
            {
                Environment.SetEnvironmentVariable(name, value);
                return value;
            }
            return given;
        }

        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);
    }
}
