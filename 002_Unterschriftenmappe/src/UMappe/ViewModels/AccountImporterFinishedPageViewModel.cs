/*
 * Drives the final page of the account import flow. On navigation, a background task takes one of
 * three paths: migrating existing accounts, storing accounts from an FKP import, or saving a
 * regular import. It then writes localized result texts into bindable properties. Each setter
 * stores its value at once and posts the matching PropertyChanged notification to the main thread,
 * because the values are written from a worker thread. After that step the task fetches branding
 * for the first account's bank code and runs the LMS request with its trial-license check. Only
 * then does it enable the finish button, so every step and every awaited alert completes first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Prism.AppModel;
using Prism.Commands;
using Prism.Navigation;
using UMappe.Configuration;
using UMappe.Diagnostics;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Navigation;
using UMappe.Services.AccountImporter;
using UMappe.Services.AccountMigrator;
using UMappe.Services.Channel;
using UMappe.Services.DialogService;
using UMappe.Services.LMS;
using UMappe.Services.Localization;
using UMappe.Services.Provider;

namespace UMappe.ViewModels
{
    /// <summary>
    /// Account Importer Finished Page View model
    /// </summary>
    public class AccountImporterFinishedPageViewModel : BaseViewModel, IAutoInitialize
    {
        /// <summary>
        /// Services injected through the constructor and used only by the background work started
        /// in OnNavigatedTo and its helpers.
        /// </summary>
        private readonly IAccountImporter _accountImporter;
        private readonly IAccountMigrator _accountMigrator;
        private readonly ILanguageUpdater _languageUpdater;
        private readonly IAccountProvider _accountProvider;
        private readonly ILMSManager _lmsManager;
        private readonly IDialogService _dialogService;
        private readonly IConfigManager _configManager;

        /// <summary>
        /// Created once in the constructor so the bound command instance never changes.
        /// </summary>
        private readonly ICommand navigateBackToMainPage;

        /// <summary>
        /// Backing fields that the property setters write directly from the background task; only
        /// the change notifications are marshalled to the main thread.
        /// </summary>
        private string importFinishedText;
        private string importFinishedTextBottom;
        private string importFinishedTextNote;
        private bool finishedButtonEnabled;
        private bool migrationMode;
        private string pageTitle;
        private string pageHeader;

        /// <summary>
        /// Navigate back to root
        /// </summary>
        public ICommand NavigateBackToMainPage => navigateBackToMainPage;

        /// <summary>
        /// Fetch branding command
        /// </summary>
        public DelegateCommand<string> FetchBrandingCommand { get; }

        /// <summary>
        /// Gets the import finished text
        /// </summary>
        public string ImportFinishedText
        {
            get => importFinishedText;
            private set
            {
                this.importFinishedText = value;
                // The notification is queued rather than raised inline, because this setter runs
                // on the Task.Run thread and bindings must be updated on the UI thread.
                Device.BeginInvokeOnMainThread(this.AccountImporterResult_ImportFinishedTextChanged);
            }
        }

        /// <summary>
        /// Gets the import finished text bottom.
        /// </summary>
        public string ImportFinishedTextBottom
        {
            get => importFinishedTextBottom;
            set
            {
                this.importFinishedTextBottom = value;
                Device.BeginInvokeOnMainThread(this.AccountImporterViewModelResult_ImportFinishedTextBottomChanged);
            }
        }

        /// <summary>
        /// Gets the import finished text note.
        /// </summary>
        public string ImportFinishedTextNote
        {
            get => importFinishedTextNote;
            set
            {
                this.importFinishedTextNote = value;
                Device.BeginInvokeOnMainThread(this.AccountImporterViewModelNote_ImportFinishedTextNoteChanged);
            }
        }

        /// <summary>
        /// Gets the finished button enabled.
        /// </summary>
        public bool FinishedButtonEnabled
        {
            get => finishedButtonEnabled;
            private set
            {
                this.finishedButtonEnabled = value;
                // Starts false in OnNavigatedTo and becomes true only as the last statement of the
                // background task.
                Device.BeginInvokeOnMainThread(this.AccountImporterViewModelFinishedButtonEnabled_FinishedButtonEnabledChanged);
            }
        }

        /// <summary>
        /// Auto initialized on Navigation.
        /// </summary>
        [AutoInitialize("MigrationMode")]
        public bool MigrationMode
        {
            // Prism fills this from the navigation parameter named MigrationMode before
            // OnNavigatedTo reads it, which is what selects the migration branch.
            get => this.migrationMode;
            set
            {
                this.migrationMode = value;
                // The queued handler also raises notifications for HideImportResult and
                // ShowMigrationResult, since both are computed from this value.
                Device.BeginInvokeOnMainThread(this.AccountImporterViewModelMigrationMode_MigrationModeChanged);
            }
        }

        /// <summary>
        /// Page title of migration page.
        /// </summary>
        public string PageTitle
        {
            get => this.pageTitle;
            set
            {
                this.pageTitle = value;
                Device.BeginInvokeOnMainThread(this.AccountImporterViewModelPageTitle_PageTitleChanged);
            }
        }

        /// <summary>
        /// Page header of migration page.
        /// </summary>
        public string PageHeader
        {
            get => this.pageHeader;
            set
            {
                this.pageHeader = value;
                Device.BeginInvokeOnMainThread(this.AccountImporterViewModelPageHeader_PageHeaderChanged);
            }
        }

        /// <summary>
        /// The import result is hidden while accounts are taken over from the old app (the migration result is shown instead).
        /// </summary>
        public bool HideImportResult => this.MigrationMode;

        /// <summary>
        /// The migration result is shown.
        /// </summary>
        public bool ShowMigrationResult => this.MigrationMode;

        public AccountImporterFinishedPageViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater, IAccountImporter accountImporter,
            IAccountMigrator accountMigrator, IAccountProvider accountProvider, ILMSManager lmsManager, IDialogService dialogService,
            IConfigManager configManager, IChannelManager channelManager) : base(navigationService, languageUpdater)
        {
            this._accountImporter = accountImporter;
            this._accountMigrator = accountMigrator;
            this._languageUpdater = languageUpdater;
            this._accountProvider = accountProvider;
            this._lmsManager = lmsManager;
            this._dialogService = dialogService;
            this._configManager = configManager;

            // The configured IOSDevice flag is read when the command runs, not when it is created.
            this.navigateBackToMainPage = new DelegateCommand(() => this.NavigationService.NavigateToBankAccountsPage(this._configManager.IOSDevice));
            // The task returned by FetchBrandingData is discarded, so the command returns before
            // the branding data has arrived.
            this.FetchBrandingCommand = new DelegateCommand<string>(blz => _ = channelManager.FetchBrandingData(blz));
        }

        /// <inheritdoc/>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Disabled before the background work is queued, so the finish button cannot be
            // pressed while saving is still running.
            FinishedButtonEnabled = false;

            // The task is not awaited, so OnNavigatedTo returns at once and the page shows while
            // importing continues in the background.
            _ = Task.Run(
                async () =>
                {
                    // Exactly one of the three branches runs; the steps after the if chain run in
                    // every mode.
                    if (this.MigrationMode)
                    {
                        // Stays true unless Save throws. The exception is traced and not rethrown,
                        // so the page still shows its texts.
                        bool migrationSucceeded = true;
                        try
                        {
                            // migrate accounts including move of account secrets
                            this._accountMigrator.Save();
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError(
                                nameof(AccountImporterFinishedPageViewModel),
                                ex,
                                CustomExceptionTypes.ACCOUNTMIGRATOR_ERROR);
                            migrationSucceeded = false;
                        }

                        // These texts are set whether or not the migration succeeded.
                        this.PageTitle = this._languageUpdater[LocalizationKeys.MigrationFinishedPageTitle];
                        this.PageHeader = this._languageUpdater[LocalizationKeys.MigrationFinishedPageHeader];
                        this.ImportFinishedText = this._languageUpdater[LocalizationKeys.MigrationFinishedText];
                        // Cleared so no bottom text appears in migration mode.
                        this.ImportFinishedTextBottom = null;

                        // On failure none of these settings change, so the flags and the stored
                        // encryption key stay as they were before the attempt.
                        if (migrationSucceeded)
                        {
                            Settings.MigrationFinished = true;
                            Settings.ShowMigrationNecessary = false;
                            Settings.Remove(LocalStorageKeys.AccountSecretsEncryptionKey);
                        }
                    }
                    else if (this._accountImporter.CurrentImportType == ImportType.FKP)
                    {
                        // Awaited so that branding, LMS and button enabling wait until the FKP
                        // store and any error alert have finished.
                        await ExecuteStoreFKP();
                    }
                    else
                    {
                        this.PageTitle = this._languageUpdater[LocalizationKeys.AccountImporterFinishedPageTitle];
                        this.PageHeader = this._languageUpdater[LocalizationKeys.AccountImporterFinishedPageHeader];
                        this.ImportFinishedTextBottom = null;

                        // Save runs synchronously on the background thread; its result decides
                        // which of the texts below is shown.
                        AccountImporterResult accountImporterResult = this._accountImporter.Save();
                        int accountsImported = accountImporterResult.GetAccountsImported();

                        // Public key verification takes precedence over the imported count, so the
                        // count is not shown even when accounts were saved.
                        if (accountImporterResult.IsPublicKeyVerificationRequired)
                        {
                            this.PageHeader = this._languageUpdater[LocalizationKeys.AccountImporterPublicKeyVerificationPageHeader];
                            this.ImportFinishedText = this._languageUpdater[LocalizationKeys.AccountImporterPublicKeyVerificationText];
                        }
                        else if (accountsImported == 1)
                        {
                            // The number is prepended to the localized text, for example 1
                            // imported account gives "1" followed by the single-account summary
                            // and the note; the localized string supplies the separator.
                            string importedText = accountsImported.ToString() + this._languageUpdater[LocalizationKeys.AccountImporterImportSummaryText];
                            if (this._accountImporter.CurrentImportType != ImportType.FKP)
                            {
                                importedText += this._languageUpdater[LocalizationKeys.AccountImporterImportSummaryNote];
                            }

                            this.ImportFinishedText = importedText;
                        }
                        else if (accountsImported > 1)
                        {
                            // For 3 accounts the result is "3" followed by the multi-account
                            // summary and then the note.
                            string importedText = accountsImported.ToString() + this._languageUpdater[LocalizationKeys.AccountImporterImportSummaryMultiText];
                            if (this._accountImporter.CurrentImportType != ImportType.FKP)
                            {
                                importedText += this._languageUpdater[LocalizationKeys.AccountImporterImportSummaryNote];
                            }

                            this.ImportFinishedText = importedText;
                        }
                        else if (accountImporterResult.GetFailureCodes() != null &&
                                 accountImporterResult.GetFailureCodes().Contains(AccountImporterFailureCode.A004NotSupported))
                        {
                            this.ImportFinishedText = this._languageUpdater[LocalizationKeys.AccountImporterNoImportSummaryA004NotSupported];
                        }
                        else
                        {
                            this.ImportFinishedText = this._languageUpdater[LocalizationKeys.AccountImporterNoImportSummaryMessage];
                        }
                    }

                    // Runs in every mode, so branding is refreshed after a migration as well as
                    // after an import.
                    IndicateToMigrateAllAccounts();

                    // Any LMS alert is awaited here, which delays enabling the finish button until
                    // it is dismissed.
                    await this.ExecuteLMS();

                    this.FinishedButtonEnabled = true;
                });
        }

        private async Task ExecuteStoreFKP()
        {
            // Header is cleared and a fetching placeholder is shown while StoreFKP is awaited,
            // then both are replaced with the result.
            PageHeader = string.Empty;
            this.ImportFinishedText = this._languageUpdater[LocalizationKeys.AccountImporterImportSummaryFetchingAccounts];

            var result = await this._accountImporter.StoreFKP();

            PageHeader = this._languageUpdater[LocalizationKeys.AccountImporterFKPImportSummaryTitle];
            // Every count other than 1, including 0, uses the multi-account text, so 0 accounts
            // gives "0" followed by the multi-account summary.
            if (result.GetAccountsImported() == 1)
            {
                this.ImportFinishedText = result.GetAccountsImported().ToString() + this._languageUpdater[LocalizationKeys.AccountImporterFKPImportSummaryText];
            }
            else
            {
                this.ImportFinishedText = result.GetAccountsImported().ToString() + this._languageUpdater[LocalizationKeys.AccountImporterFKPImportSummaryMultiText];
            }

            // show message whether the bank keys request is required
            if (result.GetFetchBankKeysRequired())
            {
                this.ImportFinishedTextNote = _languageUpdater[LocalizationKeys.AccountImporterFKPImportSummaryNote];
            }

            this.ImportFinishedTextBottom = _languageUpdater[LocalizationKeys.AccountImporterFKPImportSummaryFinisherText];

            // The error alert is built only when at least one failure code was reported; a null
            // list counts as no failures.
            if (result.GetFailureCodes() != null &&
                result.GetFailureCodes().Count > 0)
            {
                // Each matching failure code appends its own line to the general error text. For
                // example, HIA and bank-key failures together give three lines.
                string errorMessage = this._languageUpdater[LocalizationKeys.AccountImporterImportSummaryErrorState];
                if (result.GetFailureCodes().Contains(AccountImporterFailureCode.FKPSendHIAFailed))
                {
                    errorMessage = $"{errorMessage}{Environment.NewLine}{this._languageUpdater[LocalizationKeys.AccountImporterImportSummaryErrorHIADProcessedKeys]}";
                }

                if (result.GetFailureCodes().Contains(AccountImporterFailureCode.FKPSendINIFailed))
                {
                    errorMessage = $"{errorMessage}{Environment.NewLine}{this._languageUpdater[LocalizationKeys.AccountImporterImportSummaryErrorINIToBank]}";
                }

                if (result.GetFailureCodes().Contains(AccountImporterFailureCode.FKPSendUserKeysFailed))
                {
                    errorMessage = $"{errorMessage}{Environment.NewLine}{this._languageUpdater[LocalizationKeys.AccountImporterImportSummaryErrorHPDProcessedKeys]}";
                }

                if (result.GetFailureCodes().Contains(AccountImporterFailureCode.FKPSendBankKeysFailed))
                {
                    errorMessage = $"{errorMessage}{Environment.NewLine}{this._languageUpdater[LocalizationKeys.AccountImporterImportSummaryErrorHKDProcessedKeys]}";
                }

                // Awaited, so ExecuteStoreFKP and therefore the finish button wait until the user
                // closes the alert.
                await this._dialogService.DisplayAlertAsync(this._languageUpdater[LocalizationKeys.AccountImporterImportSummaryErrorTitle], errorMessage, this._languageUpdater[LocalizationKeys.GeneralOk]);
            }
        }

        private void IndicateToMigrateAllAccounts()
        {
            // A null or empty account list ends the method without touching BrandingBLZ.
            List<AccountEntity> accounts = this._accountProvider.GetAllAccounts();
            if (accounts is null || !(accounts.Count > 0))
            {
                return;
            }

            // Picks the account with the lowest Id, so the choice does not depend on the order
            // GetAllAccounts returns.
            AccountEntity account = accounts.ToList().OrderBy(u => u.Id).ToList().FirstOrDefault();
            // An account without bank codes also leaves the stored branding bank code unchanged.
            if (account is null || account.BankCodes is null || !(account.BankCodes.Count > 0))
            {
                return;
            }

            // otherwise we fetch the branding data for the BLZ
            Settings.BrandingBLZ = account.BankCodes.FirstOrDefault();

            FetchBrandingCommand.Execute(Settings.BrandingBLZ);
        }

        private async Task ExecuteLMS()
        {
            // A false result shows the failure alert and returns early, skipping both the license
            // check and any change to the trial start date.
            var executeResult = await _lmsManager.ExecuteLMSRequest();

            if (!executeResult)
            {
                await _dialogService.DisplayAlertAsync(
                    title: this._languageUpdater[LocalizationKeys.LMSExecutionFailedTitle],
                    message: this._languageUpdater[LocalizationKeys.LMSExecutionFailedMessage],
                    buttonText: this._languageUpdater[LocalizationKeys.LMSExecutionFailedOk]);
                return;
            }

            // License types 2, 3 and 5 return here without any trial handling. A null License
            // makes each lifted comparison false, so it falls through to the trial check.
            if ((Settings.License?.Type > 1 && Settings.License?.Type < 4) || Settings.License?.Type == 5)
            {
                return;
            }

            // DateTime.MinValue marks a trial that has not started yet; the first successful LMS
            // run records today as its start.
            if (Settings.TrialLicenseStartDate != DateTime.MinValue)
            {
                // With TrialLicenseDays of 30, a start date 31 days before today is earlier than
                // the cutoff and shows the expired alert; a start exactly 30 days ago does not.
                if (Settings.TrialLicenseStartDate < (DateTime.Today.Subtract(TimeSpan.FromDays(this._configManager.TrialLicenseDays))))
                {
                    await _dialogService.DisplayAlertAsync(
                        title: this._languageUpdater[LocalizationKeys.LMSTriallicenseTitle],
                        message: this._languageUpdater[LocalizationKeys.LMSTrialLicenseExpiredMessage],
                        buttonText: this._languageUpdater[LocalizationKeys.LMSExecutionFailedOk]);
                }
            }
            else
            {
                Settings.TrialLicenseStartDate = DateTime.Today;
            }
        }

        /// <summary>
        /// Handlers queued by the setters through Device.BeginInvokeOnMainThread; each raises
        /// PropertyChanged for its property on the main thread.
        /// </summary>
        private void AccountImporterResult_ImportFinishedTextChanged()
        {
            this.RaisePropertyChanged(nameof(this.ImportFinishedText));
        }

        private void AccountImporterViewModelResult_ImportFinishedTextBottomChanged()
        {
            this.RaisePropertyChanged(nameof(this.ImportFinishedTextBottom));
        }

        private void AccountImporterViewModelNote_ImportFinishedTextNoteChanged()
        {
            this.RaisePropertyChanged(nameof(this.ImportFinishedTextNote));
        }

        private void AccountImporterViewModelFinishedButtonEnabled_FinishedButtonEnabledChanged()
        {
            this.RaisePropertyChanged(nameof(this.FinishedButtonEnabled));
        }

        /// <summary>
        /// Raises three notifications, because HideImportResult and ShowMigrationResult have no
        /// backing fields and change whenever MigrationMode changes.
        /// </summary>
        private void AccountImporterViewModelMigrationMode_MigrationModeChanged()
        {
            this.RaisePropertyChanged(nameof(this.MigrationMode));
            this.RaisePropertyChanged(nameof(this.HideImportResult));
            this.RaisePropertyChanged(nameof(this.ShowMigrationResult));
        }

        private void AccountImporterViewModelPageTitle_PageTitleChanged()
        {
            this.RaisePropertyChanged(nameof(this.PageTitle));
        }

        private void AccountImporterViewModelPageHeader_PageHeaderChanged()
        {
            this.RaisePropertyChanged(nameof(this.PageHeader));
        }
    }
}
