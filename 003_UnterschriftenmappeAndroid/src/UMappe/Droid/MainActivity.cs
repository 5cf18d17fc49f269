/*
 * Runs the Xamarin.Forms app as the Android launcher activity. OnCreate sets up a native library,
 * the UI libraries and global exception logging in a fixed order, then loads the App. After that
 * it ties the push-message setting to the notification channel and hub, and picks up migration
 * data delivered by a umappemigration link; links that arrive later come in through OnNewIntent.
 * Touch-down events and restarts feed LogoutTimer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gms.Common;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.Content;
using FFImageLoading.Forms.Platform;
using Plugin.Fingerprint;
using Prism.Ioc;
using Syncfusion.XForms.Android.PopupLayout;
using UMappe.Bootstrapping;
using UMappe.Configuration;
using UMappe.Diagnostics;
using UMappe.Droid.IoC;
using UMappe.Entities;
using UMappe.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using static Android.Content.Intent;
using static Android.Views.View;
using static Prism.Ioc.IContainerProviderExtensions;
using static Prism.PrismApplicationBase;
using static WindowsAzure.Messaging.NotificationHubs.NotificationHub;
using static Xamarin.Essentials.Platform;
using static Xamarin.Forms.Application;

namespace UMappe.Droid
{
    /// <summary>
    /// Declaring screen-size and orientation changes keeps the activity alive on rotation, so
    /// OnConfigurationChanged runs instead of a restart. The intent filter lets browsable VIEW
    /// links with the umappemigration scheme and this host open the activity.
    /// </summary>
    [Activity(Label = "U-Mappe 2", Theme = "@style/MainTheme.Splash", MainLauncher = true,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    [IntentFilter(new string[] { Android.Content.Intent.ActionView },
            Categories = new string[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
            DataScheme = "umappemigration",
            DataHost = "de.melvovan.umappemigration")]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        // Serves as both the channel id and the user-visible channel name, and the exists and
        // delete helpers look it up again, so all of them stay in step.
        internal const string ChannelID = "umappe_notification_channel";

        // Native entry point from banking_kernel; it takes the current JNI environment handle and
        // is the first call in OnCreate.
        [DllImport("banking_kernel", EntryPoint = "sfbk_init")]
        static extern void sfbk_init(IntPtr jniEnv);

        // True only when Google Play services report Success; the check runs again on every read.
        private static bool NotificationsSupported => GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(global::Android.App.Application.Context) == ConnectionResult.Success;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            sfbk_init(global::Android.Runtime.JNIEnv.Handle);

            // Replaces the splash theme from the Activity attribute before base.OnCreate builds
            // the window.
            SetTheme(Resource.Style.MainTheme);
            // FormsAppCompatActivity reads the tab and toolbar layouts, so they are set before
            // base.OnCreate.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);

            CachedImageRenderer.Init(true);
            // Essentials is set up before the fingerprint resolver below, because that resolver
            // returns CurrentActivity from Essentials' Platform class.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            ZXing.Net.Mobile.Forms.Android.Platform.Init();
            // Both handlers send each reported exception to the debug and App Center listeners;
            // FirstChanceException also fires for exceptions that are caught later.
            AppDomain.CurrentDomain.FirstChanceException += FirstChanceExceptionHandling;
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandling;
            CrossFingerprint.SetCurrentActivityResolver(() => CurrentActivity);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            SfPopupLayoutRenderer.Init();

            // Phones are locked to portrait, while tablets and other idioms follow the sensor.
            this.RequestedOrientation = Device.Idiom == TargetIdiom.Phone ? ScreenOrientation.Portrait : ScreenOrientation.Unspecified;
            // The status bar takes the first colour when the package name contains "neutral" in
            // any case, and the second otherwise, including when the name is null.
            Window?.SetStatusBarColor(global::Android.Graphics.Color.ParseColor(Xamarin.Essentials.Platform.AppContext.PackageName?.ToLowerInvariant().Contains("neutral") ?? false ? "#999999" : "#E8383B"));

            // OnPushMessagesEnabled later resolves IConfigManager from the Prism container set up
            // here, so push setup has to come after this line.
            LoadApplication(new App(new UMappe.Bootstrapping.PlatformInitializer(new AndroidSpecificPlatformInitializer())));

            // Major version 8 is Android 8 (API 26), the first with notification channels. The
            // change event is subscribed whether or not Play services exist, but the stored
            // UsePushMessages value is applied at start only when NotificationsSupported is true.
            if (DeviceInfo.Version.Major >= 8)
            {
                Settings.PushMessagesEnabled += OnPushMessagesEnabled;
                if (NotificationsSupported)
                {
                    OnPushMessagesEnabled(this, Settings.UsePushMessages);
                }
            }

            // On a cold start from a migration link, the data comes on the launching Intent.
            if (Intent?.Scheme == "umappemigration")
            {
                ProcessMigrationIntent(Intent);
            }
        }

        public override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
        {
            this.RequestedOrientation = Device.Idiom == TargetIdiom.Phone ? ScreenOrientation.Portrait : ScreenOrientation.Unspecified;
            base.OnConfigurationChanged(newConfig);
        }

        protected override void OnRestart()
        {
            base.OnRestart();

            // OnRestart runs when the activity returns from the stopped state, so the auto-logout
            // time is checked each time it comes back to the foreground.
            LogoutTimer.CheckAutoLogoutTime();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // Only finger-down resets the timer, once per gesture and not on every move. The event
            // is still passed to the base afterwards, so touches that child views consume count
            // too.
            if (ev.Action == MotionEventActions.Down)
            {
                UMappe.Helpers.LogoutTimer.ResetTimer();
            }

            return base.DispatchTouchEvent(ev);
        }

        // Builds new listeners on every call and attaches the sender's type name and text as the
        // only custom property.
        private static void UnhandledExceptionHandling(object sender, System.UnhandledExceptionEventArgs e)
        {
            List<ITraceListener> traceListeners = new List<ITraceListener>()
            {
                new DebugTraceListener(),
                new AppCenterTraceListener(),
            };

            foreach (ITraceListener traceListener in traceListeners)
            {
                traceListener.TraceError("Unexpected Exception fall back to FirstChanceException catch", e.ExceptionObject as Exception, CustomExceptionTypes.UnexpectedExceptionInAndroid, new Dictionary<string, string>()
            {
                { sender.GetType().ToString(), sender.ToString() }
            });
            }
        }

        private static void FirstChanceExceptionHandling(object sender, FirstChanceExceptionEventArgs e)
        {
            sender = sender ?? AppDomain.CurrentDomain; // .NET raises it without a sender (Mono passes the AppDomain)
            List<ITraceListener> traceListeners = new List<ITraceListener>()
            {
                new DebugTraceListener(),
                new AppCenterTraceListener(),
            };

            foreach (ITraceListener traceListener in traceListeners)
            {
                traceListener.TraceError("Unexpected Exception fall back to FirstChanceException catch", e.Exception, CustomExceptionTypes.UnexpectedExceptionInAndroid, new Dictionary<string, string>()
                {
                        { sender.GetType().ToString(), sender.ToString() }
                });
            }
        }

        protected override void OnNewIntent(Android.Content.Intent intent)
        {
            base.OnNewIntent(intent);
            // Handles a migration link that arrives while the activity already exists; intents
            // with any other scheme are ignored.
            if (intent?.Scheme == "umappemigration")
            {
                ProcessMigrationIntent(intent);
            }
        }

        private static void ProcessMigrationIntent(Android.Content.Intent intent)
        {
            if (intent == null)
            {
                return;
            }

            // A missing extra comes back null and is stored as null; nothing checks that any
            // extras were present.
            string accounts = intent.GetStringExtra("accounts");
            string licenceData = intent.GetStringExtra("licenceData");
            string salt = intent.GetStringExtra("salt");
            string iv = intent.GetStringExtra("iv");

            MigrationData migrationData = new MigrationData
            {
                CryptedJsonData = accounts,
                CryptedLicenseJsonData = licenceData,
                InitializationVector = iv,
                Salt = salt,
            };

            Settings.MigrationData = migrationData;
            Settings.MigrationNecessary = true;

            // Removing the extras clears the encrypted data from the Intent, so reading the same
            // Intent later finds nothing to migrate.
            DeleteMigrationIntent(intent);
        }

        private static void DeleteMigrationIntent(Android.Content.Intent intent)
        {
            intent.RemoveExtra("accounts");
            intent.RemoveExtra("licenceData");
            intent.RemoveExtra("salt");
            intent.RemoveExtra("iv");
        }

        private static bool NotificationChannelExists()
        {
            NotificationManager manager = (NotificationManager)CurrentActivity.GetSystemService(NotificationService);

            // A null manager gives false, so creation tries again and deletion does nothing.
            return manager?.GetNotificationChannel(ChannelID) != null;
        }

        private static void CreateNotificationChannel()
        {
            if ((int)global::Android.OS.Build.VERSION.SdkInt < 26)
            {
                // notification channels only supported from API 26 (O) onwards
                return;
            }

            if (NotificationChannelExists())
            {
                // notification channel already exists. Don't bother to re-create it.
                return;
            }

            string notificationDescription = string.Empty;

            // create the notification channel. You can create different ones if you have different use cases for your messages (silent, noisy, ...)
            NotificationChannel channel = new NotificationChannel(ChannelID, ChannelID, NotificationImportance.Default)
            {
                Description = notificationDescription
            };

            // getting the notification manager
            NotificationManager manager = (NotificationManager)CurrentActivity.GetSystemService(NotificationService);
            manager?.CreateNotificationChannel(channel);
        }

        private static void DeleteNotificationChannel()
        {
            // This method has no API-level check of its own; it is reached only from
            // OnPushMessagesEnabled, which OnCreate wires up only on Android 8 and later.
            if (!NotificationChannelExists())
            {
                return;
            }

            NotificationManager manager = (NotificationManager)CurrentActivity.GetSystemService(NotificationService);
            manager?.DeleteNotificationChannel(ChannelID);
        }

        // Called by Settings.PushMessagesEnabled and once from OnCreate. Turning push off deletes
        // the channel and returns. Turning it on makes sure the channel exists, registers the
        // listener, then starts the hub with the name and connection string from IConfigManager.
        private void OnPushMessagesEnabled(object sender, bool enabled)
        {
            if (!enabled)
            {
                DeleteNotificationChannel();

                return;
            }
            CreateNotificationChannel();

            IContainerProvider containerProvider = Prism.PrismApplicationBase.Current.Container;
            IConfigManager configManager = containerProvider.Resolve<IConfigManager>();

            SetListener(new UMappe.Droid.Services.PushService.PushNotificationListener());
            Start(Application, configManager.NotificationHubName, configManager.NotificationHubConnectionString);
        }

        /// <summary>
        /// Requests the grant of the write external storage permission from the user.
        /// </summary>
        public void RequestWriteStoragePermission()
        {
            // The result comes back through OnRequestPermissionsResult with this request code.
            const int RequestCode = 1;
            const string Permission = Android.Manifest.Permission.WriteExternalStorage;

            AndroidX.Core.App.ActivityCompat.RequestPermissions(this, new string[] { Permission }, RequestCode);
        }
    }
}
