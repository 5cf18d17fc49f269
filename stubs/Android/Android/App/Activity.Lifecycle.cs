// Stand-in for Mono.Android: Android.App.Activity's life cycle, intent, window and touches. Android calls the On* methods;
// here whoever plays the phone (example/, a test, the screen) calls the Perform* hooks in Android's order:
// create, start, resume ... pause, stop ... restart, start, resume.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public partial class Activity
    {
        private Intent _intent;

        /// <summary>The activity in the foreground (resumed and not paused), if any.</summary>
        public static Activity Foreground { get; private set; }

        /// <summary>The intent that started the activity (by default the launcher's).</summary>
        public Intent Intent
        {
            get => _intent ?? (_intent = new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher));
            set => _intent = value;
        }

        public Application Application => Application.Context as Application;

        public Window Window { get; } = new Window();

        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

        /// <summary>Nothing is drawn here.</summary>
        public virtual void SetTheme(int resId)
        {
        }

        // Host hooks: the system delivers these.
        public void PerformCreate(Bundle savedInstanceState)
        {
            // As on Android, Environment.SpecialFolder.Personal of the app's process is its files folder.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", FilesDir.AbsolutePath);
            OnCreate(savedInstanceState);
        }

        public void PerformStart() => OnStart();

        public void PerformResume()
        {
            OnResume();
            Foreground = this;
        }

        public void PerformPause()
        {
            if (Foreground == this)
            {
                Foreground = null;
            }
            OnPause();
        }

        public void PerformStop() => OnStop();

        public void PerformRestart() => OnRestart();

        public void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        /// <summary>Every touch of the screen passes here before it reaches the views.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent ev)
        {
            return true;
        }

        /// <summary>The back key, when nothing on the screen took it: the task goes to the background (Android 12+:
        /// the root launcher activity is not finished), i.e. pause and stop.</summary>
        public virtual void OnBackPressed()
        {
            PerformPause();
            PerformStop();
        }
    }
}
