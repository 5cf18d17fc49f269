// Stand-in for Mono.Android: the system services a Context hands out (notifications, packages, settings' content
// resolver, resources) and StartActivity. Activities started for other apps are recorded in Context.StartedActivities
// (the screen shows them; nothing is launched); the other app comes to the front, so the app's activity is paused and stopped.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public partial class Context
    {
        public const string NotificationService = "notification";

        private static readonly object s_gate = new object();
        private static readonly List<Intent> s_started = new List<Intent>();

        /// <summary>The intents of other apps' activities the app started, oldest first.</summary>
        public static IReadOnlyList<Intent> StartedActivities
        {
            get
            {
                lock (s_gate)
                {
                    return s_started.ToArray();
                }
            }
        }

        public virtual PackageManager PackageManager => PackageManager.Instance;

        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        public virtual Resources Resources => Resources.Instance;

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            return name == NotificationService ? Android.App.NotificationManager.Instance : null;
        }

        public virtual void StartActivity(Intent intent)
        {
            lock (s_gate)
            {
                s_started.Add(intent);
            }
            Android.App.Activity foreground = Android.App.Activity.Foreground;
            if (foreground != null && !string.Equals(intent.Package, PackageName, StringComparison.OrdinalIgnoreCase))
            {
                Xamarin.Forms.Internals.MainLoop.Post(() =>
                {
                    foreground.PerformPause();
                    foreground.PerformStop();
                });
            }
        }
    }
}
