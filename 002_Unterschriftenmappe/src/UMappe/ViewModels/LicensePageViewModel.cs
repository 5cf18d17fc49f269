/*
 * Drives the license page by turning the stored license in Settings into the texts, visibility
 * flags and entry value the view binds to. SetupLicenseDescription picks what to show from the
 * license type and trial dates, and runs both at construction and after a successful activation.
 * Each property setter stores its field at once but posts its PropertyChanged notification to the
 * main thread, so the properties may be set from background work. Typing in the entry runs
 * LicenseChangedCommand, which inserts hyphens between five-character blocks. SaveLicenseCommand
 * sends the code to the LMS manager on a background task, with IsActivating disabling the command
 * while the request runs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Commands;
using Prism.Navigation;
using UMappe.Configuration;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Navigation;
using UMappe.Services.DialogService;
using UMappe.Services.LMS;
using UMappe.Services.Localization;
using UMappe.Services.Provider;
using Xamarin.Forms;

namespace UMappe.ViewModels
{
    /// <summary>View model for the license page.</summary>
    /// <seealso cref="BaseViewModel"/>
    public class LicensePageViewModel : BaseViewModel
    {
        #region Private fields

        private readonly ILMSManager lmsManager;
        private readonly IDialogService dialogService;
        private readonly ILanguageUpdater languageUpdater;
        private readonly IAccountProvider accountProvider;
        private readonly IConfigManager configManager;
        private string licenseHintText;
        private string additionalHintText;
        private string licenseCode;
        /// <summary>
        /// Holds the entry value from the previous change, so OnLicenseChanged can tell whether the
        /// code grew or shrank.
        /// </summary>
        private string preVerifiedLicenseCode;
        private bool licenseCodeEntryIsVisible;
        private bool showBuyLicenseButton;
        private bool trialPeriodHintIsVisible;
        private string trialPeriodHintText;
        private bool showAdditionalHintText;
        /// <summary>
        /// True while SaveLicenseCodeAsync is waiting on the LMS request. CanSave reads it to keep
        /// the save command disabled.
        /// </summary>
        private bool isActivating;

        #endregion

        #region View binding

        public string LicenseHintText
        {
            get => licenseHintText;
            // The field is written synchronously, so the getter returns the new value at once,
            // while the view learns of it later on the main thread. The other bound properties
            // below follow the same pattern.
            set
            {
                licenseHintText = value;
                Device.BeginInvokeOnMainThread(OnLicenseHintTextChanged);
            }
        }

        public string LicenseAdditionalHintText
        {
            get => additionalHintText;
            set
            {
                additionalHintText = value;
                Device.BeginInvokeOnMainThread(OnLicenseAdditionalHintTextChanged);
            }
        }

        public string LicenseCode
        {
            get => licenseCode;
            set
            {
                licenseCode = value;
                // OnLicenseChanged reads licenseCode right after this setter runs, so the
                // hyphenated value is already stored when it is remembered.
                Device.BeginInvokeOnMainThread(OnLicenseCodeChanged);
            }
        }

        /// <summary>Gets sets whether the control for entering institute license codes is visible in the app view.</summary>
        public bool LicenseCodeEntryIsVisible
        {
            get => licenseCodeEntryIsVisible;
            set
            {
                licenseCodeEntryIsVisible = value;
                Device.BeginInvokeOnMainThread(OnLicenseCodeEntryIsVisibleChanged);
            }
        }

        public bool BuyLicenseButtonIsVisible
        {
            get => showBuyLicenseButton;
            set
            {
                showBuyLicenseButton = value;
                Device.BeginInvokeOnMainThread(OnBuyLicenseButtonIsVisibleChanged);
            }
        }

        /// <summary>Gets sets whether the trial period hint text is visible in the app view.</summary>
        public bool TrialPeriodHintIsVisible
        {
            get => trialPeriodHintIsVisible;
            set
            {
                trialPeriodHintIsVisible = value;
                Device.BeginInvokeOnMainThread(OnTrialPeriodHintIsVisibleChanged);
            }
        }

        public string TrialPeriodHintText
        {
            get => trialPeriodHintText;
            set
            {
                trialPeriodHintText = value;
                Device.BeginInvokeOnMainThread(OnTrialPeriodHintTextChanged);
            }
        }

        /// <summary>Gets or sets whether an additional hint for license details is shown.</summary>
        public bool ShowAdditionalHintText
        {
            get => showAdditionalHintText;
            set
            {
                showAdditionalHintText = value;
                Device.BeginInvokeOnMainThread(OnShowAdditionalHintTextChanged);
            }
        }

        public bool IsActivating
        {
            get => isActivating;
            set
            {
                isActivating = value;
                // Besides PropertyChanged, this handler re-queries SaveLicenseCommand, because
                // CanSave depends on this flag.
                Device.BeginInvokeOnMainThread(OnIsActivatingChanged);
            }
        }

        #endregion

        #region Commands

        public ICommand BuyLicenseCommand { get; }
        public ICommand SaveLicenseCommand { get; }
        public ICommand LicenseChangedCommand { get; }

        /// <summary>
        /// Saving is allowed only for a non-blank code that differs from the current institute code
        /// and only while no activation runs. Example: with InstituteCode "ABCDE-FGHIJ" and the
        /// entry showing the same text, the button stays disabled until the user edits it.
        /// </summary>
        private bool CanSave() => !string.IsNullOrWhiteSpace(licenseCode) &&
                                  !licenseCode.Equals(Settings.License?.InstituteCode ?? string.Empty) &&
                                  !IsActivating;

        /// <summary>
        /// Each block is five characters plus one hyphen, so blocks end at lengths 5, 11, 17 and
        /// 23. Typing "ABCDE" (length 5, previous length 4) becomes "ABCDE-". If the user
        /// backspaces "ABCDE-" to "ABCDE", the previous length 6 is not smaller than 5, so no
        /// hyphen is added back and the deletion sticks.
        /// </summary>
        private void OnLicenseChanged()
        {
            // Append a separator after each block of five characters while the code grows
            if (!string.IsNullOrWhiteSpace(licenseCode) &&
                (licenseCode.Length == 5 || licenseCode.Length == 11 || licenseCode.Length == 17 || licenseCode.Length == 23) &&
                licenseCode.Length > (preVerifiedLicenseCode?.Length ?? 0))
            {
                LicenseCode = licenseCode + "-";
            }

            // Remember this, since the mask does not work with backspace correctly
            preVerifiedLicenseCode = licenseCode;

            // CanSave depends on the code just changed, so the save button's enabled state is
            // re-evaluated on the main thread.
            Device.BeginInvokeOnMainThread(() => ((DelegateCommand)SaveLicenseCommand)?.RaiseCanExecuteChanged());
        }

        /// <summary>Sets up the properties regarding the license.</summary>
        private void SetupLicenseDescription()
        {
            // Without any stored license, only the question text is shown and every other element
            // is hidden.
            if (Settings.License is null)
            {
                LicenseHintText = languageUpdater["LicenseTrialButtonBuyQuestion"];
                LicenseCodeEntryIsVisible = BuyLicenseButtonIsVisible = TrialPeriodHintIsVisible = ShowAdditionalHintText = false;
                return;
            }

            // Each case except Bank and Institute returns directly. Those two break out so the
            // institute code can be put into the entry below.
            switch (Settings.License.Type)
            {
                // Trial not started yet or no fully initialized account: only show the hint
                case LicenseType.Trial when Settings.TrialLicenseStartDate == DateTime.MinValue ||
                                            !accountProvider.FullInitializedAccountsAvailable():
                    LicenseHintText = languageUpdater["LicenseTrialButtonBuyQuestion"];
                    LicenseCodeEntryIsVisible = BuyLicenseButtonIsVisible = TrialPeriodHintIsVisible = ShowAdditionalHintText = false;
                    return;
                case LicenseType.Trial:
                    // The trial is over once its start lies more than TrialLicenseDays before
                    // today. Example: with 30 days, a start 31 days ago shows the over text, while
                    // a start 10 days ago shows start plus 30 days formatted as dd.MM.yyyy. A
                    // start exactly 30 days ago is not earlier than the limit, so it still shows
                    // today as the end date.
                    TrialPeriodHintText = Settings.TrialLicenseStartDate < DateTime.Today - TimeSpan.FromDays(configManager.TrialLicenseDays) ?
                                              languageUpdater["LicenseTrialOver"] :
                                              string.Format(languageUpdater["LicenseIsTrial"],
                                                            string.Format("{0:dd.MM.yyyy}", Settings.TrialLicenseStartDate + TimeSpan.FromDays(configManager.TrialLicenseDays)));
                    LicenseHintText = languageUpdater["LicenseTrialExplanation"];
                    LicenseCodeEntryIsVisible = BuyLicenseButtonIsVisible = TrialPeriodHintIsVisible = true;
                    // The extra hint appears only when the license lists at least one possible
                    // bank code. A null list counts as none.
                    ShowAdditionalHintText = Settings.License.BankCodesPossible != null && Settings.License.BankCodesPossible.Any();
                    LicenseAdditionalHintText = languageUpdater["LicenseTrialCan"];
                    return;
                case LicenseType.Bank:
                case LicenseType.Institute:
                    LicenseHintText = string.Format(languageUpdater["LicenseAlreadySet"], Settings.License.BankCode);
                    LicenseCodeEntryIsVisible = true;
                    BuyLicenseButtonIsVisible = TrialPeriodHintIsVisible = ShowAdditionalHintText = false;
                    // Without a purchase id or an expiration date, the additional hint stays
                    // hidden as set just above.
                    if (Settings.PurchaseID is null || string.IsNullOrEmpty(Settings.License.ExpirationDate))
                        break;

                    // DateTime.Parse uses the current culture and throws a FormatException on text
                    // it cannot read. The hint shows only while the expiration lies after today,
                    // and its text is set in either case.
                    ShowAdditionalHintText = DateTime.Parse(Settings.License.ExpirationDate) > DateTime.Today;
                    LicenseAdditionalHintText = string.Format(languageUpdater["LicenseExpire"], Settings.License.ExpirationDate);
                    break;
                case LicenseType.Purchased:
                    LicenseHintText = string.Format(languageUpdater["LicenseValidUntil"], Settings.License.ExpirationDate);
                    LicenseCodeEntryIsVisible = BuyLicenseButtonIsVisible = TrialPeriodHintIsVisible = ShowAdditionalHintText = false;
                    return;
                default:
                    return;
            }

            // Only institute licenses put their code into the entry. Together with CanSave, this
            // keeps saving disabled until a different code is typed. Bank licenses leave the entry
            // unchanged.
            if (Settings.License.Type == LicenseType.Institute)
            {
                LicenseCode = Settings.License.InstituteCode;
            }
        }

        private void OnBuyLicenseButton() => NavigationService.NavigateToBuyLicensePage();

        /// <summary>
        /// Returns at once and runs the activation on a thread-pool thread. Property setters
        /// marshal their notifications, so SaveLicenseCodeAsync may set them from there.
        /// </summary>
        private void OnSaveLicenseButton() => Task.Run(SaveLicenseCodeAsync);

        private async Task SaveLicenseCodeAsync()
        {
            // Setting this first disables the save command for the duration of the request, so a
            // second tap cannot start a parallel activation.
            IsActivating = true;

            // The LMS manager validates the entered code and returns whether it was accepted.
            bool licenseValid = await lmsManager.ExecuteLMSRequest(licenseCode);

            if (!licenseValid)
            {
                await dialogService.DisplayAlertAsync(languageUpdater["ErrorDefaultTitle"],
                                                      languageUpdater["LicenseInvalidAlertMessage"],
                                                      languageUpdater["AlertButtonOK"]);
            }
            else
            {
                await dialogService.DisplayAlertAsync(languageUpdater["InstituteLicensePurchase"],
                                                      languageUpdater["LicenseAlreadyPurchased"],
                                                      languageUpdater["AlertButtonOK"]);

                // Re-reads Settings so the page reflects the license state stored at this point.
                SetupLicenseDescription();
            }

            // Clearing the flag re-enables the save command, subject to the other CanSave checks.
            IsActivating = false;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// languageUpdater goes to the base class and is also kept here for looking up the page's
        /// own texts.
        /// </summary>
        public LicensePageViewModel(INavigationService navigationService,
                                    ILanguageUpdater languageUpdater,
                                    ILMSManager lmsManager,
                                    IDialogService dialogService,
                                    IAccountProvider accountProvider,
                                    IConfigManager configManager) : base(navigationService, languageUpdater)
        {
            this.lmsManager = lmsManager;
            this.dialogService = dialogService;
            this.accountProvider = accountProvider;
            this.configManager = configManager;

            this.languageUpdater = languageUpdater;

            BuyLicenseCommand = new DelegateCommand(OnBuyLicenseButton);
            // CanSave gates this command. Both OnLicenseChanged and OnIsActivatingChanged re-query
            // it whenever one of its inputs changes.
            SaveLicenseCommand = new DelegateCommand(OnSaveLicenseButton, CanSave);
            LicenseChangedCommand = new DelegateCommand(OnLicenseChanged);

            // Fills every bound property before the view first reads them.
            SetupLicenseDescription();
        }

        #endregion

        #region UI refresh handlers

        /// <summary>Called when the license code entry changed.</summary>
        private void OnLicenseCodeChanged() => RaisePropertyChanged(nameof(LicenseCode));

        /// <summary>Called when the license hint text changed.</summary>
        private void OnLicenseHintTextChanged() => RaisePropertyChanged(nameof(LicenseHintText));

        /// <summary>Called when the additional license hint text changed.</summary>
        private void OnLicenseAdditionalHintTextChanged() => RaisePropertyChanged(nameof(LicenseAdditionalHintText));

        /// <summary>Called when the license code entry visibility changed.</summary>
        private void OnLicenseCodeEntryIsVisibleChanged() => RaisePropertyChanged(nameof(LicenseCodeEntryIsVisible));

        /// <summary>Called when buy license button visibility changed.</summary>
        private void OnBuyLicenseButtonIsVisibleChanged() => RaisePropertyChanged(nameof(BuyLicenseButtonIsVisible));

        /// <summary>Called when the trial period hint visibility changed.</summary>
        private void OnTrialPeriodHintIsVisibleChanged() => RaisePropertyChanged(nameof(TrialPeriodHintIsVisible));

        /// <summary>Called when the trial period hint text changed.</summary>
        private void OnTrialPeriodHintTextChanged() => RaisePropertyChanged(nameof(TrialPeriodHintText));

        /// <summary>Called when show additional hint text changed.</summary>
        private void OnShowAdditionalHintTextChanged() => RaisePropertyChanged(nameof(ShowAdditionalHintText));

        private void OnIsActivatingChanged()
        {
            RaisePropertyChanged(nameof(IsActivating));

            // The command was created as a DelegateCommand in the constructor, so this check only
            // guards the cast.
            if (SaveLicenseCommand is DelegateCommand command)
            {
                command.RaiseCanExecuteChanged();
            }
        }

        #endregion
    }
}
