/*
 * Collects the signature password for importing, migrating or creating an account. When the key
 * manager has no sign password yet, the user types a new one twice, and it must match and be
 * accepted as strong enough before it is stored. Otherwise the typed password is checked against
 * the existing one. Both paths end in SendCreateRequestAndSaveAccount, which passes the password
 * to the migrator, the importer or the creator and then navigates on. The work runs on Task.Run,
 * so property setters and navigation marshal their UI updates back to the main thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

using Prism.AppModel;
using Prism.Commands;
using Prism.Navigation;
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
using UMappe.Services.Security;

using Xamarin.Essentials;
using Xamarin.Forms;

namespace UMappe.ViewModels
{
    public class AccountImporterSignPasswordPageViewModel : BaseViewModel, IAutoInitialize
    {
        private readonly IAccountImporter AccountImporter;
        private readonly IAccountMigrator AccountMigrator;
        private readonly IAccountCreator AccountCreator;
        private readonly IKeyManager KeyManager;
        private readonly IAuthenticator Authenticator;
        private readonly IDialogService DialogService;
        private readonly ILanguageUpdater LanguageUpdater;
        private readonly IEbicsTransactionManager EbicsTransactionManager;

        #region Public Properties

        /// <summary>
        /// Created on first access and reused; it is bound to the tappable span in
        /// FurtherMoreInformation.
        /// </summary>
        private ICommand _openLinkCommand;
        public ICommand OpenLinkCommand =>
            _openLinkCommand ?? (_openLinkCommand = new DelegateCommand(OpenSignPasswordHelpPage));

        #region AutoInitializeProperties

        private bool _migrationMode;
        /// <summary>
        /// Filled from the navigation parameter of the same key. In SendCreateRequestAndSaveAccount
        /// it is checked first, so migration wins even when Account is also set.
        /// </summary>
        [AutoInitialize(nameof(NavigationParameterKey.MigrationMode))]
        public bool MigrationMode
        {
            get => _migrationMode;
            set
            {
                _migrationMode = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(SignPasswordText)));
            }
        }

        /// <summary>
        /// The backing field is passed by ref to GenerateSignKeyForAccount, so the creator may swap
        /// the instance. A property could not be passed that way.
        /// </summary>
        private AccountEntity _account;
        [AutoInitialize(nameof(NavigationParameterKey.Account))]
        public AccountEntity Account
        {
            get => _account;
            set
            {
                _account = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(PageHeader)));
            }
        }

        /// <summary>
        /// MemberId through BankName are only read in the account-creation path, where they are
        /// forwarded unchanged to the init page.
        /// </summary>
        [AutoInitialize(nameof(NavigationParameterKey.MemberId))]
        public string MemberId { get; set; }

        [AutoInitialize(nameof(NavigationParameterKey.CustomerId))]
        public string CustomerId { get; set; }

        [AutoInitialize(nameof(NavigationParameterKey.BlzBic))]
        public string BlzBic { get; set; }

        [AutoInitialize(nameof(NavigationParameterKey.HostId))]
        public string HostId { get; set; }

        [AutoInitialize(nameof(NavigationParameterKey.Url))]
        public string Url { get; set; }

        [AutoInitialize(nameof(NavigationParameterKey.BankName))]
        public string BankName { get; set; }

        #endregion


        /// <summary>
        /// A new FormattedString is built on each read: plain text, then an underlined span that
        /// runs OpenLinkCommand on a single tap, then the link text.
        /// </summary>
        public FormattedString FurtherMoreInformation
        {
            get
            {
                FormattedString format = new FormattedString { Spans = { new Span { Text = LanguageUpdater[Strings.To_ensure_the_security_of_your_electronical_signatures_we_advise_you] + " " } } };
                format.Spans.Add(new Span { Text = LanguageUpdater[Strings.read_more_here], TextDecorations = TextDecorations.Underline, GestureRecognizers = { new TapGestureRecognizer { NumberOfTapsRequired = 1, Command = OpenLinkCommand } } });
                format.Spans.Add(new Span { Text = " " + LanguageUpdater[Strings.Link_to_HelpPage] });
                return format;
            }
        }

        /// <summary>
        /// SignPasswordText and PageHeader both switch on whether a sign password already exists,
        /// so the page asks either for a new password or for a repeat.
        /// </summary>
        public string SignPasswordText => ShowSignPasswordRepeat ? LanguageUpdater[Strings.Please_repeat_your_password_to_verify] : LanguageUpdater[Strings.Enter_a_new_password_to_sign_transactions];

        public string PageHeader => ShowSignPasswordRepeat ? LanguageUpdater[Strings.Repeat_signature_password] : LanguageUpdater[Strings.Signaturepassword];

        private string _signPassword;
        public string SignPassword
        {
            get => _signPassword;
            set
            {
                _signPassword = value;
                // Notification and RaiseCanExecuteChanged run on the main thread because the
                // Continue button's enabled state depends on this value.
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(SignPassword));
                    ((DelegateCommand)ContinuePressedCommand).RaiseCanExecuteChanged();
                });
            }
        }

        private string _signPasswordRepeat;
        public string SignPasswordRepeat
        {
            get => _signPasswordRepeat;
            set
            {
                _signPasswordRepeat = value;
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(SignPasswordRepeat));
                    ((DelegateCommand)ContinuePressedCommand).RaiseCanExecuteChanged();
                });
            }
        }

        /// <summary>
        /// Re-evaluated on every read by asking KeyManager. True means no sign password has been
        /// stored yet.
        /// </summary>
        public bool ShowSignPasswordRepeat => !KeyManager.HasSignPasswordBeenInitialized();

        /// <summary>
        /// Checked both by Continue's CanExecute and by InitializeSignPassword when a new password
        /// is being set.
        /// </summary>
        private bool _passwordStrengthAccepted;
        public bool PasswordStrengthAccepted
        {
            get => _passwordStrengthAccepted;
            set
            {
                _passwordStrengthAccepted = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(PasswordStrengthAccepted)));
            }
        }

        #endregion

        #region Commands

        private readonly ICommand _returnPressedCommand;
        public ICommand ReturnPressedCommand => _returnPressedCommand;

        private readonly ICommand _repeatReturnPressedCommand;
        public ICommand RepeatReturnPressedCommand => _repeatReturnPressedCommand;

        private readonly ICommand _continuePressedCommand;
        public ICommand ContinuePressedCommand => _continuePressedCommand;

        #endregion

        public AccountImporterSignPasswordPageViewModel(INavigationService navigationService, IAccountImporter accountImporter, IAccountCreator accountCreator, IAccountMigrator accountMigrator, IKeyManager keyManager, IAuthenticator authenticator, IDialogService dialogService, ILanguageUpdater languageUpdater, IEbicsTransactionManager ebicsTransactionManager) : base(navigationService, languageUpdater)
        {
            AccountImporter = accountImporter;
            AccountCreator = accountCreator;
            AccountMigrator = accountMigrator;
            KeyManager = keyManager;
            Authenticator = authenticator;
            DialogService = dialogService;
            LanguageUpdater = languageUpdater;
            EbicsTransactionManager = ebicsTransactionManager;

            // Each command hands its work to Task.Run, so the dialogs and the network call in the
            // handlers run off the UI thread.
            _returnPressedCommand = new Command(() => Task.Run(ResolveSignPassword));
            _repeatReturnPressedCommand = new Command(() => Task.Run(InitializeSignPassword));
            // CanExecute with an existing password needs only a non-empty SignPassword. For a new
            // one, SignPassword must be non-empty, equal to SignPasswordRepeat and
            // strength-accepted. For example, "abc" and "abd" keep Continue disabled.
            _continuePressedCommand = new DelegateCommand(() => Task.Run(CheckSignPasswordRepeat), () => !ShowSignPasswordRepeat ? !string.IsNullOrEmpty(SignPassword) : (!string.IsNullOrEmpty(SignPassword) && SignPassword.Equals(SignPasswordRepeat) && PasswordStrengthAccepted));
        }

        /// <summary>
        /// Return in the first field does nothing while a new password is needed, so the user must
        /// go on to the repeat field. A wrong existing password shows an alert and stays on the
        /// page.
        /// </summary>
        private async Task ResolveSignPassword()
        {
            if (ShowSignPasswordRepeat)
            {
                return;
            }

            if (!Authenticator.Authenticate(SignPassword, KeyType.SignaturePasswordKey, out _))
            {
                await DialogService.DisplayAlertAsync(LanguageUpdater[Strings.Invalid_signature_password], LanguageUpdater[Strings.Invalid_signature_password_message], LanguageUpdater[Strings.Ok]);
                return;
            }

            await SendCreateRequestAndSaveAccount();
        }

        /// <summary>
        /// The repeat-return command has no CanExecute guard, so equality and strength are checked
        /// again here. A mismatch is reported before weak strength.
        /// </summary>
        private async Task InitializeSignPassword()
        {
            if (!SignPassword.Equals(SignPasswordRepeat))
            {
                await DialogService.DisplayAlertAsync(LanguageUpdater[Strings.Validation_failed_for_sign_passwords], LanguageUpdater[Strings.Validation_failed_for_sign_passwords_description], LanguageUpdater[Strings.Ok]);
                return;
            }

            if (!PasswordStrengthAccepted)
            {
                await DialogService.DisplayAlertAsync(LanguageUpdater[Strings.Sign_password_too_weak], LanguageUpdater[Strings.Sign_password_too_weak_description], LanguageUpdater[Strings.Ok]);
                return;
            }

            // The repeat value equals SignPassword at this point, so storing either gives the same
            // result.
            KeyManager.InitializeSignPassword(SignPasswordRepeat);

            await SendCreateRequestAndSaveAccount();
        }

        /// <summary>
        /// Runs on a worker thread and picks the handler from the current state. Each Execute call
        /// queues another Task.Run.
        /// </summary>
        private void CheckSignPasswordRepeat()
        {
            if (ShowSignPasswordRepeat)
            {
                RepeatReturnPressedCommand.Execute(null);
            }
            else
            {
                ReturnPressedCommand.Execute(null);
            }
        }

        private async Task SendCreateRequestAndSaveAccount()
        {
            // ShowSignPasswordRepeat is read again here after KeyManager may have been
            // initialized. Both fields hold the same text in the new-password path.
            string signPassword = ShowSignPasswordRepeat ? SignPasswordRepeat : SignPassword;

            // Branch order decides the flow: migration first, then import when no Account was
            // passed, otherwise creation of the sign key for the given account.
            if (MigrationMode)
            {
                AccountMigrator.SetSigningPassword(signPassword);
            }
            else if (Account == null)
            {
                AccountImporter.SetSigningPassword(signPassword);
            }
            else
            {
                AccountCreator.SetSigningPassword(SignPassword);
                // May replace _account, so the later steps use whatever instance the creator
                // leaves in the field.
                AccountCreator.GenerateSignKeyForAccount(ref _account);

                (string, object)[] parameters =
                {
                    (NavigationParameterKey.MemberId, MemberId),
                    (NavigationParameterKey.CustomerId, CustomerId),
                    (NavigationParameterKey.BlzBic, BlzBic),
                    (NavigationParameterKey.HostId, HostId),
                    (NavigationParameterKey.Url, Url),
                    (NavigationParameterKey.BankName, BankName),
                    (NavigationParameterKey.Account, Account)
                };

                // Only after the bank accepts the public sign key is the account flagged as
                // INI-sent, saved and moved on to the init page. On failure the account is not
                // saved and the manager's LastError is shown.
                if (await EbicsTransactionManager.SendPublicUserSignKey(_account))
                {
                    _account.IniHasBeenSentToBankServer = true;
                    AccountCreator.Save(_account);
                    await Device.InvokeOnMainThreadAsync(() => { NavigationService.NavigateToAccountCreatorInitPage(parameters); });
                }
                else
                {
                    await DialogService.DisplayAlertAsync(LanguageUpdater[Strings.SignkeyCreationFailed], EbicsTransactionManager.LastError, LanguageUpdater[Strings.Ok]);
                }

                // Leaves out the finished-page navigation that the migrator and importer paths
                // use.
                return;
            }

            // The migrator and importer paths both end here, and MigrationMode is passed along to
            // the finished page.
            await Device.InvokeOnMainThreadAsync(NavigateToAccountImporterFinishedPage);
        }

        private void NavigateToAccountImporterFinishedPage() => NavigationService.NavigateToAccountImporterFinishedPage((NavigationParameterKey.MigrationMode, MigrationMode));

        /// <summary>
        /// The help URL comes from the localized string table, so each language can open a
        /// different page.
        /// </summary>
        private async void OpenSignPasswordHelpPage() => await Launcher.OpenAsync(new Uri(LanguageUpdater[Strings.Link_to_HelpPage]));
    }
}
