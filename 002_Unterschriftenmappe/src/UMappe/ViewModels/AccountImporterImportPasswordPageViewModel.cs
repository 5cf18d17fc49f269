/*
 * Backs a page where the user enters the password that unlocks account data, either for an import
 * or, when MigrationMode is set, for a migration. Prism's auto-initialization fills MigrationMode
 * from navigation parameters. Setting it to true hands Settings.MigrationData to the migrator and
 * refreshes the mode-dependent texts. Each password typed is forwarded at once to the migrator or
 * the importer, chosen by the mode at that moment, so the mode must be set first. Pressing return
 * validates off the UI thread, then either shows an alert or moves on to the authentication
 * password page.
 */
using FFImageLoading.Svg.Forms;
using Prism.AppModel;
using Prism.Navigation;
using System;
using UMappe.Helpers;
using UMappe.Navigation;
using UMappe.Services.AccountImporter;
using UMappe.Services.AccountMigrator;
using UMappe.Services.DialogService;
using UMappe.Services.Localization;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Commands;

namespace UMappe.ViewModels
{
    public class AccountImporterImportPasswordPageViewModel : BaseViewModel, Prism.AppModel.IAutoInitialize
    {
        private static readonly j n = new j();
        private readonly IAccountImporter m_AccountImporter;
        private readonly IAccountMigrator m_AccountMigrator;
        private readonly ILanguageUpdater m_LanguageUpdater;
        private ICommand m_OpenLinkCommand;
        private readonly ICommand m_ReturnPressedCommand;
        private string m_ImportPassword;
        /// <summary>
        /// Created on first read and cached; FurtherMoreInformation binds it to the tap on its
        /// middle span.
        /// </summary>
        public ICommand OpenLinkCommand => m_OpenLinkCommand ?? (m_OpenLinkCommand = new DelegateCommand(OpenLinkInternalAsync));
        public ICommand ReturnPressedCommand => m_ReturnPressedCommand;

        public string ImportPassword
        {
            get => m_ImportPassword;
            set
            {
                m_ImportPassword = value;

                // The target is chosen on every assignment, so a password set before MigrationMode
                // changes stays with the earlier target.
                if (MigrationMode)
                    m_AccountMigrator.SetTransportPassword(m_ImportPassword);
                else
                    m_AccountImporter.SetImportPassword(m_ImportPassword);
            }
        }

        /// <summary>
        /// Builds a new three-span text on each read: a localized lead-in, an underlined localized
        /// span whose single tap runs OpenLinkCommand, and a localized closing part. The entry
        /// n[2963] is appended to the first span and prepended to the last, on either side of the
        /// middle one.
        /// </summary>
        public FormattedString FurtherMoreInformation
        {
            get
            {
                FormattedString formattedString = new FormattedString
                {
                    Spans =
                    { 
                            new Span { Text = m_LanguageUpdater[n[2962]] + n[2963] }
                    }
                };

                formattedString.Spans.Add(new Span
                {
                    Text = m_LanguageUpdater[n[2964]],
                    TextDecorations = TextDecorations.Underline,
                    GestureRecognizers =
                    {
                        new TapGestureRecognizer
                        {
                            NumberOfTapsRequired = 1,
                            Command = OpenLinkCommand
                        }
                    }
                });

                formattedString.Spans.Add(new Span
                {
                    Text = n[2963] + m_LanguageUpdater[n[2965]]
                });

                return formattedString;
            }
        }

        public string PageHeader => MigrationMode ? m_LanguageUpdater[n[2966]] : m_LanguageUpdater[n[2967]];

        public string PageHeaderText => MigrationMode ? m_LanguageUpdater[n[2968]] : m_LanguageUpdater[n[2969]];

        public string Placeholder => MigrationMode ? m_LanguageUpdater[n[2970]] : m_LanguageUpdater[n[2971]];

        private bool m_MigrationMode;
        [AutoInitialize(nameof(MigrationMode))]
        public bool MigrationMode
        {
            get => m_MigrationMode;
            set
            {
                m_MigrationMode = value;
                
                // Only true loads migration data; setting false adds nothing to the migrator.
                switch (m_MigrationMode)
                {
                    case true:
                        m_AccountMigrator.AddMigrationData(Settings.MigrationData);
                        break;
                }

                // The four notifications keyed from n and the one for MigrationMode itself are
                // queued to the UI thread, so they run after the setter has returned.
                Device.BeginInvokeOnMainThread(() =>
                  {
                      base.RaisePropertyChanged(n[2972]);
                      base.RaisePropertyChanged(n[2973]);
                      base.RaisePropertyChanged(n[2974]);
                      base.RaisePropertyChanged(n[2975]);
                      base.RaisePropertyChanged(nameof(MigrationMode));
                  });
            }
        }

        private readonly IDialogService m_DialogService;

        public AccountImporterImportPasswordPageViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater, IAccountImporter accountImporter, IAccountMigrator accountMigrator, IDialogService dialogService)
            : base(navigationService, languageUpdater)
        {
            m_AccountImporter = accountImporter;
            m_AccountMigrator = accountMigrator;
            m_LanguageUpdater = languageUpdater;
            m_DialogService = dialogService;
            // The command starts validation through Task.Run and does not wait for it, which keeps
            // the UI thread free while the password is checked.
            m_ReturnPressedCommand = new DelegateCommand(() => Task.Run(CheckImportPasswordAsync));
        }

        /// <summary>
        /// Decrypts the scanned (or migrated) account data with the password entered; if it fits, the authentication password is next.
        /// </summary>
        private async Task CheckImportPasswordAsync()
        {
            AccountImporterResult result = MigrationMode ? m_AccountMigrator.Validate() : m_AccountImporter.Validate();

            // Only these four failure codes count as a wrong password; any other result, including
            // other failure codes, falls through to navigation.
            if (result.HasFailure(AccountImporterFailureCode.ImportPasswordInvalid) || result.HasFailure(AccountImporterFailureCode.DecryptionFailure)
                || result.HasFailure(AccountImporterFailureCode.KeyDerivationFailure) || result.HasFailure(AccountImporterFailureCode.HMACVerificationFailure))
            {
                await m_DialogService.DisplayAlertAsync(m_LanguageUpdater["AccountImporterImportPasswordPageWrongImportPasswordTitle"],
                    m_LanguageUpdater["AccountImporterImportPasswordPageWrongImportPasswordText"], m_LanguageUpdater["Ok"]);
                return;
            }

            // Navigation is marshalled to the main thread because this method runs on a pool
            // thread; the current mode travels under NavigationParameterKey.MigrationMode.
            await Device.InvokeOnMainThreadAsync(() => NavigationService.NavigateToAuthPasswordPage((NavigationParameterKey.MigrationMode, MigrationMode)));
        }

        private async void OpenLinkInternalAsync()
        {
            // The address comes from a localized string; the Uri constructor throws if it is not
            // an absolute URI.
            await Launcher.OpenAsync(new Uri(m_LanguageUpdater[n[2979]]));
        }
    }
}
