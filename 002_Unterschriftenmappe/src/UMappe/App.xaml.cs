/*
 * Runs the app's lifecycle. On initialization it sets the UI culture, stores the device identifier
 * and model in Settings once, and loads bank names. On start it marks the app as in the
 * foreground, optionally starts App Center and shows the login page. On sleep it either logs out
 * at once when Settings.LockTime is zero or stores an auto-logout deadline LockTime seconds ahead.
 * On resume it may route to the bank accounts page when a migration prompt is due. The public
 * Logout method checks the foreground flag held by the config manager, which the lifecycle
 * handlers keep current.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Distribute;

using Prism;
using Prism.Ioc;

using Syncfusion.Licensing;

using UMappe.Localization;
using UMappe.Navigation;
using UMappe.Views;

using Xamarin.Essentials;
using UMappe.Persistence.ContextMgmt;
using UMappe.Helpers;
using System.Threading.Tasks;

using UMappe.Services.Localization;
using System.Globalization;
using UMappe.Configuration;
using Xamarin.Forms;
using UMappe.Diagnostics;
using UMappe.Services.Provider;

#endregion

namespace UMappe
{
    #region Partial Class Declarations

    public partial class App : Prism.Unity.PrismApplication
	{
		#region private members

		private readonly IPersistenceContextBase _persistenceContext;
        private readonly IConfigManager _configManager;

		#endregion

		/// <summary>
		/// Subscribes once per process, before the first instance is constructed.
		/// </summary>
		static App()
		{
            Crashes.FailedToSendErrorReport += OnFailedToSendErrorReport;
		}

		public App(IPlatformInitializer initializer) : base(initializer)
		{
            // Resolved after base(initializer) has built the container; both fields are shared by
            // the lifecycle handlers and Logout.
            _persistenceContext = Container.Resolve<IPersistenceContextBase>();
            _configManager = Container.Resolve<IConfigManager>();
        }

		#region Event handlers

        protected override void OnInitialized()
        {
            SyncfusionLicenseProvider.RegisterLicense("SYNCFUSION_LICENSE_KEY");

            InitializeComponent();

            var languageUpdater = Container.Resolve<ILanguageUpdater>();
            // A saved language wins; otherwise the device UI culture name, such as "de-DE", is
            // used. GetCultureInfo throws if the stored name is not a known culture.
            var culture = Settings.Language ?? CultureInfo.CurrentUICulture.Name;
                        
            languageUpdater.SetCultureInfo(CultureInfo.GetCultureInfo(culture));

            // Filled only when empty, so the stored value stays the same across launches.
            if (string.IsNullOrEmpty(Settings.DeviceIdentifier))
            {
                // If the resolve yields null, the value stays null and this branch runs again on
                // the next launch.
                Settings.DeviceIdentifier = Container.Resolve<IAppInfos>()?.DeviceID;
            }

            if (string.IsNullOrEmpty(Settings.DeviceModel))
            {
                Settings.DeviceModel = DeviceInfo.Model;
            }

            Container.Resolve<IBankNameProvider>().LoadCsvIntoMemory();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Logout reads this flag to decide whether to act and how to set the biometric flag.
            _configManager.IsInForeground = true;

            // Reset on each start so the biometric prompt can be shown again.
            Settings.HasDisplayedBiometricAuthentication = false;

            // Not awaited, so navigation to the login page goes ahead while App Center starts.
            StartAppCenterAsync();

            NavigationService.NavigateToLoginPage();
        }

        protected override void OnSleep()
        {
            base.OnSleep();
            
            _configManager.IsInForeground = false;

            Settings.FirstVisitSinceSleep = true;

            // A LockTime of zero means the session is ended as soon as the app sleeps.
            var lockTime = Settings.LockTime != 0;

            if (!lockTime)
            {
                Settings.HasDisplayedBiometricAuthentication = false;

                _persistenceContext.Logout();

                NavigationService.NavigateToLoginPage();

                return;
            }

            // Otherwise the running timer stops and a UTC deadline is stored. For example,
            // LockTime 300 at 12:00:00 UTC gives 12:05:00.
            LogoutTimer.StopAutoLogoutTimer();

            var date = DateTime.UtcNow;

            Settings.AutoLogoutTime = date.AddSeconds(Settings.LockTime);
        }

        protected override void OnResume()
        {
            base.OnResume();

            _configManager.IsInForeground = true;
            
            // Continues only when biometric authentication was shown in this session or migration
            // has finished.
            var migration = Settings.HasDisplayedBiometricAuthentication || Settings.MigrationFinished;

            if (!migration)
                return;

            bool showMigrationNecessary = Settings.MigrationNecessary && Settings.ShowMigrationNecessary;

            if (!showMigrationNecessary)
            {
                return;
            }

            NavigationService.NavigateToBankAccountsPage(_configManager.IOSDevice);
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
		{
		}

		#endregion

		#region public members
		public void Logout()
		{
            // When LockTime is zero, OnSleep already logs out directly, so a call made while in
            // the background returns without acting.
            int logoutTime = Settings.LockTime;

            if (logoutTime == 0 && !_configManager.IsInForeground)
            {
                return;
            }

            Settings.HasDisplayedBiometricAuthentication = _configManager.IsInForeground;

            _persistenceContext.Logout();

            // Navigation is posted to the main thread so that callers on other threads can trigger
            // it.
            Device.BeginInvokeOnMainThread(() =>
            {
                NavigationService.NavigateToLoginPage();
            });
        }

		private static void OnFailedToSendErrorReport(object sender, FailedToSendErrorReportEventArgs e)
		{
			// Uses the fullest trace available: the exception with report properties, the
			// exception alone, or a new exception built from the report text.
			if(e.Exception != null && e.Report != null)
			{
				Trace.TraceError((e.Exception as Exception), new Dictionary<string, string>
				{
					{ "StackTrace", e.Report.StackTrace },
					{ "Report", e.Report.ToString() }
				});

				return;
			}

			if(e.Exception != null)
			{
				Trace.TraceError((e.Exception as Exception), null);

				return;
			}

			if(e.Report != null)
			{
				Trace.TraceError(new Exception(e.Report.ToString()), new Dictionary<string, string>
				{
					{ "StackTrace", e.Report.StackTrace },
					{ "Report", e.Report.ToString() }
				});
			}
		}

        private async Task StartAppCenterAsync()
        {
            // App Center starts only when the user has opted in.
            if (!Settings.IsImproveAppEnabled)
                return;

            AppCenter.LogLevel = LogLevel.Verbose;

            Distribute.DisableAutomaticCheckForUpdate();

            // One string carries both platform identifiers, and the SDK uses the one for the
            // running platform.
            AppCenter.Start($"ios={_configManager.IOSAppSecret};android={_configManager.AndroidAppSecret}", typeof(Analytics), typeof(Crashes), typeof(Distribute));

            bool hasCrashedInLastSession = await Crashes.HasCrashedInLastSessionAsync();

            ErrorReport report = await Crashes.GetLastSessionCrashReportAsync();

            if (!hasCrashedInLastSession)
                return;

            var traceProperties = new Dictionary<string, string>
            {
                { "StackTrace", report?.StackTrace }
            };

            // iOS reports provide the exception name, reason, signal and process id, while Android
            // reports provide their own stack trace.
            if (_configManager.IOSDevice)
            {
                traceProperties.Add("ExceptionName", report?.iOSDetails?.ExceptionName);
                traceProperties.Add("ExceptionReason", report?.iOSDetails?.ExceptionReason);
                traceProperties.Add("Signal", report?.iOSDetails?.Signal);
                traceProperties.Add("AppProcessIdentifier", report?.iOSDetails?.AppProcessIdentifier.ToString());
            }
            else
            {
                traceProperties.Add("AndroidStackTrace", report?.AndroidDetails?.StackTrace);
            }

            Trace.TraceError("A crash was detected in the last session.", CustomExceptionTypes.LAST_SESSION_ERROR, traceProperties);
        }

        #endregion
    }

    #endregion
}
