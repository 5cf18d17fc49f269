/*
 * Drives the login page: it chooses logo images and sizes on navigation, then initializes on a
 * thread-pool task (password-creation mode, branding, FKP URL, license and subscription checks)
 * and may start biometric login at once. Both LoginCommand and a successful biometric check end in
 * LoginAsync. LoginAsync opens the persistence context with the key, applies the LMS and
 * killswitch rules, removes duplicate bank codes, re-sends FKP push configuration and navigates
 * onward. Wrong passwords are counted, and the fifth one wipes settings and the data store. The
 * static Settings object is state shared with the rest of the app, and the property setters post
 * change notifications to the main thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using UMappe.Configuration;
using UMappe.Diagnostics;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Models;
using UMappe.Navigation;
using UMappe.Persistence.ContextMgmt;
using UMappe.Persistence.Repositories;
using UMappe.Services;
using UMappe.Services.Channel;
using UMappe.Services.DialogService;
using UMappe.Services.FKP;
using UMappe.Services.FKP.Models;
using UMappe.Services.InAppPurchase;
using UMappe.Services.Killswitch;
using UMappe.Services.Localization;
using UMappe.Services.LMS;
using UMappe.Services.Provider;
using UMappe.Services.Security.Authentication;
using UMappe.Services.Security.SecureVaultStorage;
using UMappe.Services.Statistics;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Trace = UMappe.Diagnostics.Trace;

namespace UMappe.ViewModels.Security
{
    /// <summary>
    /// NavigationService is used below without being declared here, so it comes from BaseViewModel,
    /// which receives the navigation service and language updater through the base constructor
    /// call.
    /// </summary>
    public class LoginPageViewModel : BaseViewModel
    {
        /// <summary>
        /// HasDataStore decides whether the page creates a new password, Login(Key) opens the
        /// store, and DeleteDataStore with Logout wipe it on reset paths.
        /// </summary>
        private readonly IPersistenceContextBase persistenceContext;
        /// <summary>
        /// Its "pwdkey" credential is one condition for biometric login, and AppPassword supplies
        /// the key after biometric success and is written after a successful login.
        /// </summary>
        private readonly ICredentialService credentialService;
        private readonly IBiometricAuthentication biometricAuthentication;
        /// <summary>
        /// Supplies the IOSDevice, AndroidDevice and IsNeutralVersion flags that choose which image
        /// files are shown.
        /// </summary>
        private readonly IConfigManager ConfigManager;
        private readonly IDialogService dialogService;
        private readonly ILanguageUpdater languageUpdater;
        private readonly IChannelManager channelManager;
        private readonly ILMSManager lmsManager;
        private readonly IStatisticsManager statisticsManager;
        private readonly IInAppPurchaseManager inAppPurchaseManager;
        /// <summary>
        /// Holds the FKP bank code, user ID, password and URL plus the AES keys; InitializeAsync
        /// and LoginAsync read from it, and the device-model reset deletes from it.
        /// </summary>
        private readonly IUMappeSecureStorage secureStorage;
        private readonly IFKPConnectionManager fkpConnectionManager;
        private readonly IAccountProvider accountProvider;
        private readonly IOldSignatureApp oldSignatureApp;
        private readonly IBankCodeEntityRepository bankCodeEntityRepository;
        private readonly IAccountEntityRepository accountEntityRepository;

        /// <summary>
        /// BiometricLoginAsync writes this field directly instead of going through the Key setter,
        /// so no PropertyChanged is raised for Key in that path.
        /// </summary>
        private string keyParam;
        /// <summary>
        /// Repeat entry of the new password; LoginAsync compares it with Key only in
        /// password-creation mode.
        /// </summary>
        private string keyCopyParam;
        private string headlineParam;
        private bool isBusyParam;
        private bool loadingScreenVisible;
        private bool showUmappeIcon;
        private bool showChannelSvg;
        /// <summary>
        /// True when no data store exists yet, which switches the page from entering the existing
        /// password to creating one with a repeat entry and a strength check.
        /// </summary>
        private bool setNewPassword;
        /// <summary>
        /// Set by the view through the public setter; it is required before a new password is
        /// accepted.
        /// </summary>
        private bool passwordStrengthAccepted = false;
        /// <summary>
        /// Main display height divided by 16, for example 2400 / 16 = 150.
        /// </summary>
        private double screenHeightSixteenth;
        private object uMappeIcon;
        private ImageSource svgLogoSource;
        private ImageSource biometricImageSource;



        /// <summary>
        /// Prism implementation of the ICommand interface
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DelegateCommand loginCommand;
        /// <summary>
        /// CanExecute is CanLoginExecute. The action starts LoginAsync through Task.Run without
        /// waiting for it, so the command returns at once, and LoginAsync catches its own
        /// exceptions.
        /// </summary>
        public DelegateCommand LoginCommand => loginCommand;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DelegateCommand biometricLoginCommand;
        /// <summary>
        /// Has no CanExecute predicate, so it is always enabled; it runs the same flow as the
        /// automatic biometric login.
        /// </summary>
        public DelegateCommand BiometricLoginCommand => biometricLoginCommand;

        public ImageSource BiometricImageSource
        {
            get => biometricImageSource;
            // Each private setter here stores the value first and then posts PropertyChanged to
            // the main thread. This matters because InitializeAsync and LoginAsync run on
            // thread-pool threads, and it means the getter returns the new value before the
            // notification arrives.
            private set
            {
                biometricImageSource = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(BiometricImageSource)));
            }
        }

        /*  Conditions for BiometricButtonVisible to be true:
         *  1. Device has to be configured to use biometric login (selected by user)
         *  2. Password does exist
         *  3. Device has to support biometric authentication (HW)
         *  4  User has to have stored biometrics on device
         *  5. Do not trigger biometric authentication when the user is in the process of updating their password
        */
        public bool BiometricButtonVisible => SetVisibilityBiometricButton(false);
        public string Headline
        {
            get => headlineParam;
            private set
            {
                headlineParam = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(Headline)));
            }
        }
        /// <summary>
        /// Public setter bound to the password entry; through InvokeKeyChanged it also makes
        /// LoginCommand re-evaluate CanLoginExecute.
        /// </summary>
        public string Key
        {
            get => keyParam;
            set
            {
                keyParam = value;
                Device.BeginInvokeOnMainThread(() => InvokeKeyChanged());
            }
        }

        /// <summary>
        /// Like Key, this setter re-queries the command, here through CopyCheck, because
        /// CanLoginExecute compares the lengths of KeyCopy and Key.
        /// </summary>
        public string KeyCopy
        {
            get => keyCopyParam;
            set
            {
                keyCopyParam = value;
                Device.BeginInvokeOnMainThread(() => CopyCheck());
            }
        }

        /// <summary>
        /// CanLoginExecute reads this flag, but the setter only raises PropertyChanged. The
        /// command's state is re-evaluated on the next Key or KeyCopy change.
        /// </summary>
        public bool PasswordStrengthAccepted
        {
            get => passwordStrengthAccepted;
            set
            {
                passwordStrengthAccepted = value;
                Device.BeginInvokeOnMainThread(() => PasswordStrengthAcceptedCheck());
            }
        }

        /// <summary>
        /// True, sobald die EU App selbst was macht. Controls-Visibility.
        /// </summary>
        public bool IsBusy
        {
            get => isBusyParam;
            // Set to true at the start of LoginAsync and back to false in its finally block,
            // including after early returns.
            private set
            {
                isBusyParam = value;
                Device.BeginInvokeOnMainThread(() => InvokeIsBusyChanged());
            }
        }

        public bool ShowAppIcon
        {
            get => showUmappeIcon;
            private set
            {
                showUmappeIcon = value;
                Device.BeginInvokeOnMainThread(() => InvokeShowAppIconChanged());
            }
        }
        public bool ShowChannelSVG
        {
            get => showChannelSvg;
            private set
            {
                showChannelSvg = value;
                Device.BeginInvokeOnMainThread(() => InvokeShowChannelSVGChanged());
            }
        }
        public double ScreenHeightSixteenth
        {
            get => screenHeightSixteenth;
            private set
            {
                screenHeightSixteenth = value;
                Device.BeginInvokeOnMainThread(() => InvokeScreenHeightSixteenthChanged());
            }
        }

        public ImageSource SvgLogoSource
        {
            get => svgLogoSource;
            private set
            {
                svgLogoSource = value;
                Device.BeginInvokeOnMainThread(() => InvokeSvgLogoSourceChanged());
            }
        }

        public bool SetNewPassword
        {
            get => setNewPassword;
            // Assigned in InitializeAsync from the data store's existence; LoginAsync copies it
            // into a local at the start of each attempt.
            private set
            {
                setNewPassword = value;
                Device.BeginInvokeOnMainThread(() => InvokeSetNewPasswordChanged());
            }
        }

        public object UMappeIcon
        {
            get => uMappeIcon;
            private set
            {
                uMappeIcon = value;
                Device.BeginInvokeOnMainThread(() => InvokeUMappeIconChanged());
            }
        }

        /// <summary>
        /// True for the whole run of InitializeAsync, including any biometric login it starts.
        /// </summary>
        public bool LoadingScreenVisible
        {
            get => loadingScreenVisible;
            private set
            {
                loadingScreenVisible = value;
                Device.BeginInvokeOnMainThread(() => LoadingScreenVisibilityChanged());
            }
        }

        public LoginPageViewModel(INavigationService navigationService,
                                  IPersistenceContextBase persistenceContext,
                                  ICredentialService credentialService,
                                  IBiometricAuthentication biometricAuthentication,
                                  IConfigManager configManager,
                                  IDialogService dialogService,
                                  ILanguageUpdater languageUpdater,
                                  IChannelManager channelManager,
                                  ILMSManager lmsManager,
                                  IStatisticsManager statisticsManager,
                                  IKillswitchManager killswitchManager,
                                  IInAppPurchaseManager inAppPurchaseManager,
                                  IUMappeSecureStorage secureStorage,
                                  IAccountProvider accountProvider,
                                  IOldSignatureApp oldSignatureApp,
                                  IFKPConnectionManager fkpConnectionManager,
                                  IBankCodeEntityRepository bankCodeEntityRepository,
                                  IAccountEntityRepository accountEntityRepository) :
                                  base(navigationService, languageUpdater)
        {
            this.persistenceContext = persistenceContext;
            this.credentialService = credentialService;
            this.biometricAuthentication = biometricAuthentication;
            this.ConfigManager = configManager;
            this.dialogService = dialogService;
            this.languageUpdater = languageUpdater;
            this.channelManager = channelManager;
            this.lmsManager = lmsManager;
            this.statisticsManager = statisticsManager;
            this.inAppPurchaseManager = inAppPurchaseManager;
            this.secureStorage = secureStorage;
            this.accountProvider = accountProvider;
            this.oldSignatureApp = oldSignatureApp;
            this.fkpConnectionManager = fkpConnectionManager;
            this.bankCodeEntityRepository = bankCodeEntityRepository;
            this.accountEntityRepository = accountEntityRepository;
            // Task.Run moves both flows off the UI thread, so the UI-bound calls inside them are
            // marshalled back with Device.InvokeOnMainThreadAsync.
            loginCommand = new DelegateCommand(() => Task.Run(async () => await LoginAsync()), CanLoginExecute);
            biometricLoginCommand = new DelegateCommand(() => Task.Run(async () => await BiometricLoginAsync()));
        }

        /// <summary>
        /// Sets the visuals synchronously on navigation, records a visit, and then awaits
        /// InitializeAsync on the thread pool.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Chooses one of four files: iOS or other platform, crossed with IsNeutralVersion. For
            // example, a non-neutral Android build gets UmappeIcon.png.
            this.UMappeIcon = ConfigManager.IOSDevice ? Xamarin.Forms.ImageSource.FromFile(ConfigManager.IsNeutralVersion ? "AppIconEUIOS.png" : "UmappeIconIOS.png") : Xamarin.Forms.ImageSource.FromFile(ConfigManager.IsNeutralVersion ? "umappeLogoNeutral.png" : "UmappeIcon.png");
            // The branding SVG is applied only while SvgLogoSource is still unset, so later
            // navigations keep the first logo assigned.
            if (SvgLogoSource == null && Settings.Branding != null && !string.IsNullOrEmpty(Settings.Branding.SVGImage))
            {
                SvgLogoSource = Settings.Branding.SVGImage;
            }

            // The two flags come from the same test, so exactly one of the app icon and the
            // channel SVG is visible.
            ShowAppIcon = SvgLogoSource == null;
            DisplayInfo displayInfo = DeviceDisplay.MainDisplayInfo;
            ScreenHeightSixteenth = displayInfo.Height / 16;
            ShowChannelSVG = SvgLogoSource != null;

            // The visit is tracked before initialization, so it is recorded even if initialization
            // later fails.
            await MatomoTracker.TrackVisitAsync();

            // Runs off the main thread; the setters used inside it post their own UI
            // notifications.
            await Task.Run(() => InitializeAsync());
        }

        /// <summary>
        /// The order matters here: SetNewPassword is set before the biometric check, because
        /// SetVisibilityBiometricButton requires it to be false.
        /// </summary>
        private async Task InitializeAsync()
        {
            LoadingScreenVisible = true;
            SetNewPassword = !persistenceContext.HasDataStore;
            Headline = SetNewPassword ? languageUpdater["LoginPageNewPasswordHeadline"] : languageUpdater["LoginPageHeadline"];
            // Android always shows the fingerprint image; other platforms show face ID or touch ID
            // depending on what the device offers.
            BiometricImageSource = ConfigManager.AndroidDevice ? Xamarin.Forms.ImageSource.FromFile("fingerprint.png") : Xamarin.Forms.ImageSource.FromFile(biometricAuthentication.IsFacedIDAvailable ? "faceid.png" : "touchid.png");

            // At 4 or more, only the lock alert appears and automatic biometric login is skipped;
            // the rest of initialization still runs.
            if (Settings.FalseEUPasswordCounter >= 4)
            {
                await dialogService.DisplayAlertAsync(languageUpdater["AlertEUPasswordLockedHeadline"], languageUpdater["AlertEUPasswordLockedMessage"], languageUpdater["AlertXamarinFormOkLabel"]);
            }
            else if (SetVisibilityBiometricButton(Settings.HasDisplayedBiometricAuthentication))
            {
                // HasDisplayedBiometricAuthentication is passed as keyChanged, so a true flag
                // suppresses this automatic prompt. LoginAsync resets the flag in its finally
                // block. The call is awaited, so a successful login and its navigation finish
                // before the remaining initialization continues.
                await BiometricLoginAsync();
            }

            if (string.IsNullOrEmpty(Settings.ClientId))
            {
                // Generated only once; later runs keep the stored GUID.
                Settings.ClientId = Guid.NewGuid().ToString();
            }

            string bankCode = secureStorage.LoadFKPBankcode();
            string userId = secureStorage.LoadFKPUserID();
            string password = secureStorage.LoadFKPPassword();

            // Branding uses the stored FKP bank code first, then Settings.BrandingBLZ; if neither
            // is set, nothing is fetched.
            if (!string.IsNullOrEmpty(bankCode))
            {
                await channelManager.FetchBrandingData(bankCode);

                if (!string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(password))
                {
                    try
                    {
                        // Only runs when complete FKP credentials are stored, and it persists the
                        // URL only when the response carries a non-empty one.
                        FKPUrlAbfragenResult urlResult = await fkpConnectionManager.UrlAbfragenAsync(new FKPUrlAbfragenParameters
                        {
                            BLZ = bankCode
                        });
                        if (urlResult != null && !string.IsNullOrEmpty(urlResult.Url))
                        {
                            secureStorage.SaveFKPUrl(urlResult.Url);
                        }
                    }
                    catch
                    {
                        // Any failure of the URL query is traced and swallowed, so initialization
                        // continues with the previously stored URL, if there is one.
                        Trace.TraceError("Fehler beim Abfragen der FKP-URL", CustomExceptionTypes.FKP_CONNECTION_ERROR);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(Settings.BrandingBLZ))
            {
                await channelManager.FetchBrandingData(Settings.BrandingBLZ);
            }

            if (Settings.License != null)
            {
                // Re-checks a type 5 license only when internet is available. A NOTPURCHASED
                // answer clears both License and PurchaseID, and offline the license is kept as
                // is.
                if (Settings.License.Type == 5 && Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    InAppPurchaseStates purchaseState = await inAppPurchaseManager.WasSubscriptionPurchased();
                    if (purchaseState == InAppPurchaseStates.NOTPURCHASED)
                    {
                        Settings.License = null;
                        Settings.PurchaseID = null;
                    }
                }

                // License is checked again because the block above may have cleared it. This is a
                // once-per-day gate: statistics are sent only for types 4 and 5, but the timestamp
                // is updated for every license, so a second start on the same day skips this
                // block.
                if (Settings.License != null && Settings.LastLMSRequest.Date < DateTime.Today.Date)
                {
                    if (Settings.License.Type == 4 || Settings.License.Type == 5)
                    {
                        await statisticsManager.ExecuteStatisticsRequest();
                    }
                    Settings.LastLMSRequest = DateTime.Now;
                }
            }

            // Runs whether or not a license exists; it acts only on a matching PurchaseID.
            await CheckSubscriptionAsync();

            LoadingScreenVisible = false;
        }

        /// <summary>
        /// Acts only when PurchaseID matches the literal ordinally. PENDING shows an alert,
        /// PURCHASED marks the license as type 5, and NOTPURCHASED clears License and PurchaseID.
        /// Any other state changes nothing.
        /// </summary>
        private async Task CheckSubscriptionAsync()
        {
            if (string.CompareOrdinal(Settings.PurchaseID, "SUBSCRIPTION_PRODUCT_ID") != 0)
            {
                return;
            }

            InAppPurchaseStates purchaseState = await inAppPurchaseManager.WasSubscriptionPurchased();
            switch (purchaseState)
            {
                case InAppPurchaseStates.PENDING:
                    await dialogService.DisplayAlertAsync(languageUpdater["AlertSubscriptionPendingHeadline"], languageUpdater["AlertSubscriptionPendingMessage"], languageUpdater["AlertXamarinFormOkLabel"]);
                    break;
                case InAppPurchaseStates.PURCHASED:
                    // Reuses an existing License and overwrites only Type, so its other fields are
                    // kept.
                    License license = Settings.License ?? new License();
                    license.Type = 5;
                    Settings.License = license;
                    await dialogService.DisplayAlertAsync(languageUpdater["AlertSubscriptionPurchasedHeadline"], languageUpdater["AlertSubscriptionPurchasedMessage"], languageUpdater["AlertXamarinFormOkLabel"]);
                    break;
                case InAppPurchaseStates.NOTPURCHASED:
                    Settings.License = null;
                    Settings.PurchaseID = null;
                    break;
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the expression reads as (existing-password mode and
        /// non-empty Key) or (strength accepted and equal lengths). Only the lengths are compared.
        /// For example, Key "abc" with KeyCopy "xyz" and strength accepted enables the command, and
        /// LoginAsync then reports the mismatch.
        /// </summary>
        private bool CanLoginExecute()
        {
            return !SetNewPassword && Key?.Length > 0 || PasswordStrengthAccepted && KeyCopy?.Length == Key?.Length;
        }

        /// <summary>
        /// Passing keyChanged true always returns false. The BiometricButtonVisible property passes
        /// false, and InitializeAsync passes the displayed flag.
        /// </summary>
        private bool SetVisibilityBiometricButton(bool keyChanged)
        {
            var settingsUseBiometricAuth = Settings.UseBiometricAuth;
            if (settingsUseBiometricAuth &&
                credentialService.DoCredentialExist("pwdkey") &&
                biometricAuthentication.IsAvailable &&
                SetNewPassword == false &&
                !keyChanged)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The platform prompt runs on the main thread. On success, the stored AppPassword becomes
        /// the key and LoginAsync runs just as for typed input. A failed or cancelled prompt, or an
        /// empty stored password, leaves the page unchanged.
        /// </summary>
        private async Task BiometricLoginAsync()
        {
            bool result = await Device.InvokeOnMainThreadAsync(async () => await biometricAuthentication.Authenticate());
            if (result)
            {
                // Writing the backing field bypasses the Key setter, so the entry field gets no
                // PropertyChanged; CanExecute is refreshed explicitly below.
                keyParam = credentialService.AppPassword;
                if (!string.IsNullOrEmpty(keyParam))
                {
                    await Device.InvokeOnMainThreadAsync(RaiseCanExecuteChange);
                    await LoginAsync();
                }
            }
        }

        /// <summary>
        /// Each path inside, including early returns and exceptions, ends in the finally block.
        /// Exceptions are traced and swallowed, so the user gets no alert for them.
        /// </summary>
        private async Task LoginAsync()
        {
            IsBusy = true;
            try
            {
                // Both stored credentials are deleted at the start of every attempt, before the
                // password is checked.
                credentialService.DeleteCredential("pwdkey");
                credentialService.DeleteCredential("signaturepwkey");
                // Local snapshot, so every branch below uses the mode that was active when the
                // attempt began.
                bool setNewPassword = SetNewPassword;

                // Runs only when a device model was stored earlier and differs from the current
                // one. It wipes settings, AES keys, FKP secrets and the data store, logs out,
                // alerts, and reopens the login page without checking the password.
                if (!string.IsNullOrEmpty(Settings.DeviceModel) && string.CompareOrdinal(Settings.DeviceModel, DeviceInfo.Model) != 0)
                {
                    Settings.Clear();
                    secureStorage.DeleteAesKey(KeyType.AuthenticationPasswordKey);
                    secureStorage.DeleteAesKey(KeyType.SignaturePasswordKey);
                    secureStorage.DeleteFKPUserID();
                    secureStorage.DeleteFKPPassword();
                    secureStorage.DeleteFKPBankcode();
                    secureStorage.DeleteFKPUrl();
                    persistenceContext.DeleteDataStore();
                    persistenceContext.Logout();
                    await dialogService.DisplayAlertAsync(languageUpdater["AlertStandardWarningHeadline"], languageUpdater["AlertFallbackReset"], languageUpdater["AlertXamarinFormOkLabel"]);
                    await Device.InvokeOnMainThreadAsync(() => NavigationService.NavigateToLoginPage());
                    return;
                }

                // Runs before Login. A mismatch is reported before weak strength, and both return
                // without touching the store. IsImproveAppEnabled is set even for a rejected
                // attempt.
                if (setNewPassword)
                {
                    Settings.IsImproveAppEnabled = true;
                    if (string.CompareOrdinal(Key, KeyCopy) != 0)
                    {
                        await dialogService.DisplayAlertAsync(languageUpdater["AlertStandardPasswordMismatchHeadline"], languageUpdater["AlertStandardPasswordMismatchMessage"], languageUpdater["AlertXamarinFormOkLabel"]);
                        return;
                    }
                    if (!PasswordStrengthAccepted)
                    {
                        await dialogService.DisplayAlertAsync(languageUpdater["AlertStandardPasswordNotSecureHeadline"], languageUpdater["AlertStandardPasswordNotSecureMessage"], languageUpdater["AlertXamarinFormOkLabel"]);
                        return;
                    }
                }

                // On false, a wrong password is counted only outside password-creation mode.
                if (persistenceContext.Login(Key))
                {
                    if (setNewPassword)
                    {
                        // The biometric setup popup is offered only right after a new password is
                        // created, and its answer becomes the UseBiometricAuth setting.
                        bool biometricAuthenticationResult = await Device.InvokeOnMainThreadAsync(async () => await biometricAuthentication.SetupBiometricAuthenticationPopup());
                        Settings.UseBiometricAuth = biometricAuthenticationResult;
                    }

                    // When the LMS request succeeds, a killswitch with Action 1 shows an alert
                    // (the server text or a fallback) and stops the login without navigating.
                    // Action 2 only shows its text, if any, and login continues. No killswitch
                    // resets the failure counter.
                    bool lmsRequestResult = await lmsManager.ExecuteLMSRequest();
                    if (lmsRequestResult)
                    {
                        if (Settings.Killswitch != null)
                        {
                            if (Settings.Killswitch.Action == 1)
                            {
                                if (!string.IsNullOrEmpty(Settings.Killswitch.Text))
                                {
                                    await dialogService.DisplayAlertAsync(languageUpdater["KillSwitchInfo"], Settings.Killswitch.Text, languageUpdater["AlertXamarinFormOkLabel"]);
                                }
                                else
                                {
                                    await dialogService.DisplayAlertAsync(languageUpdater["KillSwitchInfo"], languageUpdater["KillSwitchOldVersion"], languageUpdater["AlertXamarinFormOkLabel"]);
                                }
                                return;
                            }
                            else if (Settings.Killswitch.Action == 2)
                            {
                                if (!string.IsNullOrEmpty(Settings.Killswitch.Text))
                                {
                                    await dialogService.DisplayAlertAsync(languageUpdater["KillSwitchBlocking"], Settings.Killswitch.Text, languageUpdater["AlertXamarinFormOkLabel"]);
                                }
                            }
                        }
                        else
                        {
                            Settings.KillswitchNotAvailableCount = 0;
                        }
                    }
                    else if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        // Counts LMS failures only while internet is available; offline failures
                        // leave the counter unchanged.
                        int count = Settings.KillswitchNotAvailableCount;
                        Settings.KillswitchNotAvailableCount = ++count;
                    }
                    // From 5 on, login is blocked with the old-version alert. Only a successful
                    // LMS request without a killswitch resets the counter.
                    if (Settings.KillswitchNotAvailableCount >= 5)
                    {
                        await dialogService.DisplayAlertAsync(languageUpdater["KillSwitchInfo"], languageUpdater["KillSwitchOldVersion"], languageUpdater["AlertXamarinFormOkLabel"]);
                        return;
                    }

                    // Stored only after the killswitch checks pass; BiometricLoginAsync reads it
                    // on later biometric logins.
                    credentialService.AppPassword = Key;

                    try
                    {
                        // Removes duplicate bank codes: rows are grouped per account by (account
                        // id, bank code), the first row of each group is kept and the rest are
                        // removed in one transaction. For example, codes A, A, B lose one A.
                        // Errors are traced and login continues.
                        List<AccountEntity> accounts = accountEntityRepository.Load(x => true)?.ToList();
                        if (accounts != null)
                        {
                            foreach (AccountEntity account in accounts)
                            {
                                IEnumerable<BankCodeEntity> bankCodes = bankCodeEntityRepository.Load(x => x.FkAccountEntity == account.Id);
                                if (bankCodes != null && bankCodes?.Count() > 0)
                                {
                                    List<BankCodeEntity> bankCodeUpdates = bankCodes.GroupBy(bankCode => new { id = bankCode.FkAccountEntity, bankCode = bankCode.BankCode }).SelectMany(dups => dups.Skip(1)).ToList();
                                    if (bankCodeUpdates != null && bankCodeUpdates.Count > 0)
                                    {
                                        // When Connection is null, no rows are removed.
                                        persistenceContext.Connection?.RunInTransaction(() =>
                                        {
                                            foreach (BankCodeEntity bankCodeEntity in bankCodeUpdates)
                                            {
                                                bankCodeEntityRepository.Remove(bankCodeEntity);
                                            }
                                        });
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.TraceError(e);
                    }

                    try
                    {
                        string bankCode = secureStorage.LoadFKPBankcode();
                        string userId = secureStorage.LoadFKPUserID();
                        string password = secureStorage.LoadFKPPassword();

                        // Push configuration is re-sent only when all three FKP secrets are stored
                        // and at least one account has Origin FKP.
                        if (!string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(bankCode))
                        {
                            // search for active accounts, that are fkp
                            var accountList = accountProvider.GetAllAccounts();
                            IEnumerable<AccountEntity> fkpAccounts = accountList?.Where(x => x.Origin == Origin.FKP);

                            // update our connection handler
                            if (fkpAccounts != null && fkpAccounts.ToList().Count > 0)
                            {
                                var fkpResult = await fkpConnectionManager.LoginAsync(new FKPLoginParameters
                                {
                                    BLZ = bankCode,
                                    UserId = userId,
                                    Password = password
                                });
                                // After a successful FKP login, each enabled FKP account is
                                // registered using its first bank code; a failed result only logs
                                // a warning and the loop goes on.
                                if (fkpResult != null && fkpResult.Success)
                                {
                                    // send push configuration
                                    foreach (AccountEntity account in fkpAccounts.Where(x => x.Disabled == false))
                                    {
                                        // Starts from the manager's default parameters and then
                                        // overwrites the account-specific fields.
                                        FKPPushKonfigurationEinliefernParameters parameters =
                                           await this.fkpConnectionManager.CreateBaseParametersWithDefaultValuesAsync<FKPPushKonfigurationEinliefernParameters>();
                                        parameters.KundenId = account.Context.PartnerId;
                                        parameters.BLZ = account.BankCodes[0];
                                        parameters.TeilnehmerId = account.Context.UserId;
                                        parameters.BIC = account.BIC;

                                        FKPPushKonfigurationEinliefernResult result = await this.fkpConnectionManager.PushKonfigurationEinliefernAsync(parameters);
                                        if (result.IsSuccess == false)
                                        {
                                            Trace.TraceWarning($"Fehler beim Anmelden von PushId für KundenID {account.Context.UserId}");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (FKPException e)
                    {
                        // FKP and other errors are both only traced, so navigation below still
                        // happens.
                        Trace.TraceError(e);
                    }
                    catch (Exception logInEx)
                    {
                        Trace.TraceError(logInEx);
                    }

                    // && binds tighter than ||: a first start alone, or a migration that is
                    // necessary, should be shown and is unfinished, leads to the bank accounts
                    // page; everything else goes to the start page.
                    if (Settings.IsFirstStart || Settings.MigrationNecessary && Settings.ShowMigrationNecessary && !Settings.MigrationFinished)
                    {
                        await Device.InvokeOnMainThreadAsync(() => NavigationService.NavigateToBankAccountsPage(ConfigManager.IOSDevice));
                    }
                    else
                    {
                        await Device.InvokeOnMainThreadAsync(() => NavigationService.NavigateToStartPage(ConfigManager.IOSDevice));
                    }
                    // After navigation, the logout timer starts, the wrong-password counter resets
                    // and the first-start flag is cleared.
                    Helpers.LogoutTimer.StartLogoutTimer();
                    Settings.FalsePasswordCounter = 0;
                    Settings.IsFirstStart = false;
                }
                else if (!setNewPassword)
                {
                    // Counts 1 to 3 show the standard alert and 4 shows the last-try alert. At 5,
                    // settings and the data store are wiped, the session is logged out and the
                    // login page opens again.
                    Settings.FalsePasswordCounter++;
                    if (Settings.FalsePasswordCounter > 4)
                    {
                        Settings.Clear();
                        persistenceContext.DeleteDataStore();
                        persistenceContext.Logout();
                        await dialogService.DisplayAlertAsync(languageUpdater["AlertStandardWarningHeadline"], languageUpdater["AlertWrongPasswordWarning"], languageUpdater["AlertXamarinFormOkLabel"]);
                        await Device.InvokeOnMainThreadAsync(() => NavigationService.NavigateToLoginPage());
                    }
                    else if (Settings.FalsePasswordCounter > 3)
                    {
                        await dialogService.DisplayAlertAsync(languageUpdater["AlertStandardWarningHeadline"], languageUpdater["AlertWrongPasswordLastTry"], languageUpdater["AlertXamarinFormOkLabel"]);
                    }
                    else
                    {
                        await dialogService.DisplayAlertAsync(languageUpdater["AlertStandardWarningHeadline"], languageUpdater["AlertWrongPassword"], languageUpdater["AlertXamarinFormOkLabel"]);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex);
            }

            finally
            {
                // Clearing this flag lets the next InitializeAsync start biometric login
                // automatically again.
                Settings.HasDisplayedBiometricAuthentication = false;
                IsBusy = false;
            }
        }

        /// <summary>
        /// Aktualisiere die CanExecute-Methode.
        /// </summary>
        private void InvokeKeyChanged()
        {
            // Called on the main thread from the Key setter; it notifies the binding and then
            // re-queries CanLoginExecute.
            RaisePropertyChanged(nameof(Key));
            // Update CanExecute
            loginCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// This helper and the similar ones below only raise PropertyChanged; their setters post
        /// them through BeginInvokeOnMainThread.
        /// </summary>
        private void InvokeShowAppIconChanged()
        {
            RaisePropertyChanged(nameof(ShowAppIcon));
        }

        private void InvokeShowChannelSVGChanged()
        {
            RaisePropertyChanged(nameof(ShowChannelSVG));
        }
        private void InvokeScreenHeightSixteenthChanged()
        {
            RaisePropertyChanged(nameof(ScreenHeightSixteenth));
        }

        private void InvokeSvgLogoSourceChanged()
        {
            RaisePropertyChanged(nameof(SvgLogoSource));
        }

        private void InvokeSetNewPasswordChanged()
        {
            RaisePropertyChanged(nameof(SetNewPassword));
        }

        private void CopyCheck()
        {
            // Also re-queries the command, because CanLoginExecute depends on the length of
            // KeyCopy.
            RaisePropertyChanged(nameof(KeyCopy));
            // Update CanExecute
            loginCommand.RaiseCanExecuteChanged();
        }



        private void RaiseCanExecuteChange()
        {
            // Used by BiometricLoginAsync, which bypasses the Key setter and so would otherwise
            // leave CanExecute stale.
            loginCommand.RaiseCanExecuteChanged();
        }

        private void PasswordStrengthAcceptedCheck()
        {
            // Raises only the notification; it does not re-query LoginCommand.
            RaisePropertyChanged(nameof(PasswordStrengthAccepted));
        }

        private void InvokeIsBusyChanged()
        {
            RaisePropertyChanged(nameof(IsBusy));
        }
        private void InvokeUMappeIconChanged()
        {
            RaisePropertyChanged(nameof(UMappeIcon));
        }
        private void LoadingScreenVisibilityChanged()
        {
            // Notifies the loading overlay, which InitializeAsync switches on at its start and off
            // at its end.
            RaisePropertyChanged(nameof(LoadingScreenVisible));
        }
    }
}
