/*
 * Runs the page where the user either sets a new authentication password (first run, with a repeat
 * field and strength check) or proves an existing one. Continue picks the set or verify path by
 * asking the key manager whether an auth password is already initialized, and both paths end in
 * one shared handler. That handler passes the password to the migrator or importer and navigates
 * on. When the page was reached from the account creator details page outside an FKP import, the
 * handler also creates or looks up an account, sends its public keys over EBICS, saves it and
 * forwards the bank parameters. Command work runs on background tasks, so setters and navigation
 * hop back to the main thread.
 */
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Navigation;
using UMappe.Services.AccountCreator;
using UMappe.Services.AccountImporter;
using UMappe.Services.AccountMigrator;
using UMappe.Services.DialogService;
using UMappe.Services.EbicsTransaction;
using UMappe.Services.Localization;
using UMappe.Services.Manager;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;
using Prism.AppModel;

namespace UMappe.ViewModels
{
    public class AuthPasswordPageViewModel : BaseViewModel, IAutoInitialize
    {
        private readonly IAccountImporter accountImporter;
        private readonly IAccountMigrator accountMigrator;
        private readonly IAccountCreator accountCreator;
        private readonly IKeyManager keyManager;
        private readonly IAuthenticator authenticator;
        private readonly IDialogService dialogService;
        private readonly ILanguageUpdater languageUpdater;
        private readonly IEbicsTransactionManager ebicsTransactionManager;
        private readonly IAccountProvider accountProvider;

        /// <summary>
        /// Created on first access and reused after that, so the tap gesture in
        /// FurtherMoreInformation always gets the same command instance.
        /// </summary>
        private ICommand openLinkCommand;
        public ICommand OpenLinkCommand =>
            openLinkCommand ?? (openLinkCommand = new DelegateCommand(() => OpenLink()));

        private readonly ICommand returnPressedCommand;
        public ICommand ReturnPressedCommand => returnPressedCommand;

        private readonly ICommand repeatReturnPressedCommand;
        public ICommand RepeatReturnPressedCommand => repeatReturnPressedCommand;

        /// <summary>
        /// This is a DelegateCommand rather than a plain Command so the password setters can call
        /// RaiseCanExecuteChanged on it and re-run CanContinue.
        /// </summary>
        private readonly ICommand continuePressedCommand;
        public ICommand ContinuePressedCommand => continuePressedCommand;

        private string memberId;
        [AutoInitialize("MemberId")]
        public string MemberId { get => memberId; set => memberId = value; }

        private string customerId;
        [AutoInitialize("CustomerId")]
        public string CustomerId { get => customerId; set => customerId = value; }

        private string blzBic;
        [AutoInitialize("BlzBic")]
        public string BlzBic { get => blzBic; set => blzBic = value; }

        private string hostId;
        [AutoInitialize("HostId")]
        public string HostId { get => hostId; set => hostId = value; }

        private string url;
        [AutoInitialize("Url")]
        public string Url { get => url; set => url = value; }

        private string bankName;
        [AutoInitialize("BankName")]
        public string BankName { get => bankName; set => bankName = value; }

        private string navigatedFrom;
        [AutoInitialize("NavigatedFrom")]
        public string NavigatedFrom { get => navigatedFrom; set => navigatedFrom = value; }

        /// <summary>
        /// When true, the shared handler only gives the password to the migrator and navigates,
        /// skipping import, account creation and key sending entirely.
        /// </summary>
        private bool migrationMode;
        [AutoInitialize("MigrationMode")]
        public bool MigrationMode
        {
            get => migrationMode;
            set
            {
                migrationMode = value;

                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(MigrationMode)));
            }
        }

        /// <summary>
        /// May arrive through navigation. On the creator path a null value is replaced by a newly
        /// created account; otherwise it may be replaced by the stored account with the same Id.
        /// </summary>
        private AccountEntity account;
        [AutoInitialize("Account")]
        public AccountEntity Account
        {
            get => account;
            set
            {
                account = value;

                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(Account)));
            }
        }

        /// <summary>
        /// Rebuilt on every read. Only the middle span is underlined and tappable, and tapping it
        /// runs OpenLinkCommand.
        /// </summary>
        public FormattedString FurtherMoreInformation => new FormattedString
        {
            Spans =
            {
                new Span{Text = languageUpdater[Constants.TEXT_MORE_INFORMATION_LINK_BEFORE] + " " },
                new Span{ Text = languageUpdater[Constants.TEXT_MORE_INFORMATION_LINK], TextDecorations = TextDecorations.Underline
                    , GestureRecognizers = { new TapGestureRecognizer { NumberOfTapsRequired = 1, Command = OpenLinkCommand } } },
                new Span{Text = " " + languageUpdater[Constants.TEXT_MORE_INFORMATION_LINK_AFTER] },
            }
        };

        /// <summary>
        /// The imported title appears only when NavigatedFrom equals the creator details page name
        /// exactly (ordinal comparison); null, empty or any other value gives the plain title.
        /// </summary>
        public string Title => string.IsNullOrEmpty(NavigatedFrom) || string.CompareOrdinal(NavigatedFrom, nameof(Views.AccountImporter.AccountCreatorDetailsPage)) != 0
            ? languageUpdater[Constants.TITLE_AUTH_PASSWORD]
            : languageUpdater[Constants.TITLE_AUTH_PASSWORD_IMPORTED];

        /// <summary>
        /// Shows the first-time header while no auth password exists yet, which is the same
        /// condition that shows the repeat field.
        /// </summary>
        public string PageHeader => ShowAuthPasswordRepeat
                    ? languageUpdater[Constants.PAGE_HEADER_AUTH_PASSWORD_FIRST]
                    : languageUpdater[Constants.PAGE_HEADER_AUTH_PASSWORD];

        public string AuthPasswordText => ShowAuthPasswordRepeat
            ? languageUpdater[Constants.TEXT_AUTH_PASSWORD_FIRST]
            : languageUpdater[Constants.TEXT_AUTH_PASSWORD];

        private string authPassword;
        public string AuthPassword
        {
            get => authPassword;
            set
            {
                authPassword = value;

                // Setters may run on background threads, so notifications are posted to the main
                // thread; the continue button's enabled state is re-evaluated together with the
                // property.
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(AuthPassword));
                    ((DelegateCommand)ContinuePressedCommand).RaiseCanExecuteChanged();
                });
            }
        }

        private string authPasswordRepeat;
        public string AuthPasswordRepeat
        {
            get => authPasswordRepeat;
            set
            {
                authPasswordRepeat = value;
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(AuthPasswordRepeat));
                    ((DelegateCommand)ContinuePressedCommand).RaiseCanExecuteChanged();
                });
            }
        }

        /// <summary>
        /// True until the key manager reports an initialized auth password. RepeatReturnPressed
        /// makes it false by calling InitializeAuthPassword.
        /// </summary>
        public bool ShowAuthPasswordRepeat => !keyManager.HasAuthPasswordBeenInitialized();

        /// <summary>
        /// In set mode, CanContinue and RepeatReturnPressed both require this flag to be true.
        /// </summary>
        private bool passwordStrengthAccepted;
        public bool PasswordStrengthAccepted
        {
            get => passwordStrengthAccepted;
            set
            {
                passwordStrengthAccepted = value;

                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(PasswordStrengthAccepted)));
            }
        }


        public AuthPasswordPageViewModel(INavigationService navigationService, IAccountImporter accountImporter, IAccountMigrator accountMigrator, IAccountCreator accountCreator, IKeyManager keyManager, IAuthenticator authenticator, IDialogService dialogService, ILanguageUpdater languageUpdater, IEbicsTransactionManager ebicsTransactionManager, IAccountProvider accountProvider) : base(navigationService, languageUpdater)
        {
            this.accountImporter = accountImporter;
            this.accountMigrator = accountMigrator;
            this.accountCreator = accountCreator;
            this.keyManager = keyManager;
            this.authenticator = authenticator;
            this.dialogService = dialogService;
            this.languageUpdater = languageUpdater;
            this.ebicsTransactionManager = ebicsTransactionManager;
            this.accountProvider = accountProvider;

            // Each command body starts a thread-pool task. This is why alerts are awaited and
            // navigation is wrapped in Device.InvokeOnMainThreadAsync further down.
            this.returnPressedCommand = new Command(() => Task.Run(() => ReturnPressed()));
            this.repeatReturnPressedCommand = new Command(() => Task.Run(() => RepeatReturnPressed()));
            this.continuePressedCommand = new DelegateCommand(() => Task.Run(() => ContinuePressed()), () => CanContinue());
        }

        /// <summary>
        /// Verify path; it does nothing in set mode. Authenticate derives a key from the typed
        /// password. On failure it shows the wrong-password alert and stops. On success the derived
        /// key goes on to the shared handler, where it can read the stored accounts.
        /// </summary>
        private async Task ReturnPressed()
        {
            if (ShowAuthPasswordRepeat)
                return;

            bool keyDerived = this.authenticator.Authenticate(this.AuthPassword, KeyType.AuthenticationPasswordKey, out var derivedKey);

            if (!keyDerived)
            {
                await dialogService.DisplayAlertAsync(languageUpdater[Constants.TEXT_ALERT_WRONG_PASSWORD_TITLE], languageUpdater[Constants.TEXT_SOMETHING_WENT_WRONG], languageUpdater[Constants.BUTTON_OK]);
                return;
            }
            await ReturnPressed(derivedKey);
        }

        /// <summary>
        /// Set path. Equals is case-sensitive, so "Abc" and "abc" count as a mismatch. A null
        /// derived key is passed on, so an Account given by navigation is neither looked up nor
        /// replaced.
        /// </summary>
        private async Task RepeatReturnPressed()
        {
            //authPasswordRepeat is equal
            if (this.AuthPassword.Equals(this.AuthPasswordRepeat))
            {
                //authPasswordRepeat password strength evaluation
                if (PasswordStrengthAccepted)
                {
                    // Stores the new password before continuing, which flips
                    // ShowAuthPasswordRepeat to false for later reads.
                    this.keyManager.InitializeAuthPassword(this.AuthPasswordRepeat);
                    await ReturnPressed(null);
                }
                else
                {
                    await dialogService.DisplayAlertAsync(languageUpdater[Constants.PAGE_HEADER_AUTH_PASSWORD_STRENGTH], languageUpdater[Constants.TEXT_AUTH_PASSWORD_STRENGTH_INSUFFICIENT], languageUpdater[Constants.BUTTON_OK]);
                    return;
                }
            }
            else
            {
                await dialogService.DisplayAlertAsync(languageUpdater[Constants.TITLE_AUTH_PASSWORD_DOES_NOT_MATCH], languageUpdater[Constants.TEXT_AUTH_PASSWORD_DOES_NOT_MATCH], languageUpdater[Constants.BUTTON_OK]);
                return;
            }
        }

        /// <summary>
        /// Runs the chosen command instead of calling the method directly, so the work starts on
        /// yet another background task.
        /// </summary>
        private void ContinuePressed()
        {
            if (ShowAuthPasswordRepeat)
                RepeatReturnPressedCommand.Execute(null);
            else
                ReturnPressedCommand.Execute(null);
        }

        /// <summary>
        /// derivedKey is null on the set path and non-null on the verify path. It only matters when
        /// an Account was supplied on the creator path.
        /// </summary>
        private async Task ReturnPressed(DerivedKey derivedKey)
        {
            if (MigrationMode)
            {
                // The migrator receives the password and the importer does not; MigrationMode is
                // forwarded to the next page.
                accountMigrator.SetAuthenticationPassword(this.AuthPassword);
                await Device.InvokeOnMainThreadAsync(() => NavigationService.NavigateToAccountImporterSignPasswordPage(("MigrationMode", MigrationMode)));
                return;
            }

            accountImporter.SetAuthenticationPassword(this.AuthPassword);

            // An FKP import, or arriving from anywhere but the creator details page, only needs
            // the password handed over before moving to the sign password page.
            if (accountImporter.CurrentImportType == ImportType.FKP || string.IsNullOrEmpty(NavigatedFrom) || string.CompareOrdinal(NavigatedFrom, nameof(Views.AccountImporter.AccountCreatorDetailsPage)) != 0)
            {
                await Device.InvokeOnMainThreadAsync(() => NavigationService.NavigateToAccountImporterSignPasswordPage(null));
                return;
            }
            else
            {
                // No account was supplied, so an empty one is built from the navigation
                // parameters. GenerateAuthCryptKeysForAccount writes through ref into the field,
                // which bypasses the Account setter and raises no change notification.
                if (this.Account == null)
                {
                    this.accountCreator.SetAuthenticationPassword(this.AuthPassword);
                    this.Account = this.accountCreator.CreateEmptyAccount(this.CustomerId, this.MemberId, this.HostId, this.Url, this.BlzBic);

                    if (this.Account != null)
                        this.accountCreator.GenerateAuthCryptKeysForAccount(ref account);
                }
                else if (derivedKey != null)
                {
                    var accounts = accountProvider.GetAllAccounts(derivedKey);
                    if (accounts != null)
                        Account = accounts.Find(AccountExists);

                    accounts = null;
                }

                if (this.Account == null)
                {
                    await this.dialogService.DisplayAlertAsync(this.languageUpdater[Constants.TEXT_COUNTERPARTY_ERROR_TITLE]
                                                , this.languageUpdater[Constants.TEXT_COUNTERPARTY_ERROR]
                                                , this.languageUpdater[Constants.BUTTON_OK]);
                    return;
                }

                // Sends the account's public authentication and encryption keys to the bank
                // server. The awaited result decides between saving and showing an error.
                var hiaSent = await this.ebicsTransactionManager.SendPublicUserAuthCryptKeys(account);

                if (hiaSent)
                {
                    // The flag is set before Save so the stored record shows the keys were sent.
                    account.HiaHasBeenSentToBankServer = true;

                    this.accountCreator.Save(this.Account);

                    // Keys come from nameof and match the AutoInitialize names on this page's own
                    // properties.
                    var navigationParameters = new (string, object)[]
                    {
                    (nameof (MemberId), this.MemberId),
                    (nameof (CustomerId), this.CustomerId),
                    (nameof (BlzBic), this.BlzBic),
                    (nameof (HostId), this.HostId),
                    (nameof (Url), this.Url),
                    (nameof (BankName), this.BankName),
                    (nameof (Account), this.Account)
                    };

                    await Device.InvokeOnMainThreadAsync(() => NavigationService.NavigateToSignPasswordPage(navigationParameters));
                }
                else
                {
                    // The body of the alert is the transaction manager's LastError text rather
                    // than a localized message.
                    await this.dialogService.DisplayAlertAsync(this.languageUpdater[Constants.PAGE_HEADER_ERROR_SENDING_KEYS], this.ebicsTransactionManager.LastError, this.languageUpdater[Constants.BUTTON_OK]);
                }
            }
        }

        /// <summary>
        /// Opens the localized more-information URL through Xamarin.Essentials Launcher. The Uri
        /// constructor throws if the localized string is not an absolute URI.
        /// </summary>
        private async void OpenLink()
        {
            await Launcher.OpenAsync(new System.Uri(languageUpdater[Constants.URL_MORE_INFORMATION]));
        }

        /// <summary>
        /// Verify mode needs only a non-empty password. Set mode also needs a matching repeat and
        /// accepted strength: "abc"/"abc" gives false until PasswordStrengthAccepted is true, and
        /// "abc"/"abd" gives false whatever the strength.
        /// </summary>
        private bool CanContinue()
        {
            return !ShowAuthPasswordRepeat ? !string.IsNullOrEmpty(AuthPassword) : !string.IsNullOrEmpty(AuthPassword) && AuthPassword.Equals(AuthPasswordRepeat) && PasswordStrengthAccepted;
        }

        /// <summary>
        /// Predicate for List.Find. It compares against the account field as it stands before the
        /// Find result is assigned back.
        /// </summary>
        private bool AccountExists(AccountEntity accountEntity)
        {
            return accountEntity.Id == this.account.Id;
        }
    }
}
