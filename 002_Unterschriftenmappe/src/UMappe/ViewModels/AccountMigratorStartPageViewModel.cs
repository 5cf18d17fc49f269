/*
 * View model for the account migrator start page. One command opens the import password page in
 * migration mode. A formatted text built from localized strings holds a tappable span that opens a
 * localized link through the system launcher.
 */
using System.Windows.Input;
using Prism.Navigation;
using UMappe.Navigation;
using UMappe.Services.Localization;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace UMappe.ViewModels
{
    public class AccountMigratorStartPageViewModel : BaseViewModel
    {
        #region - Fields

        private readonly ILanguageUpdater languageUpdater;

        private ICommand navigateToAccountImporterImportPasswordPageCommand;
        private ICommand openLinkCommand;

        #endregion
        
        #region - Commands

        /// <summary>
        /// The tuple passes MigrationMode = true as a navigation parameter, keyed by the target
        /// view model's property name.
        /// </summary>
        public ICommand NavigateToAccountImporterImportPasswordPage => navigateToAccountImporterImportPasswordPageCommand ?? (navigateToAccountImporterImportPasswordPageCommand = new Command(() => NavigationService.NavigateToAccountImporterImportPasswordPage((nameof(AccountImporterImportPasswordPageViewModel.MigrationMode), true))));
        /// <summary>
        /// The address is looked up by key on each execution, so it follows the current language.
        /// </summary>
        public ICommand OpenLinkCommand => openLinkCommand ?? (openLinkCommand = new Command(async () => { await Launcher.OpenAsync(languageUpdater["LinkGsgUrl"]); }));

        #endregion

        #region - Properties

        /// <summary>
        /// A new FormattedString is built on every read, so it shows the language active at that
        /// moment, not at construction.
        /// </summary>
        public FormattedString FurtherMoreInformation => new FormattedString
        {
            Spans = {
                new Span { 
                    Text = languageUpdater["LeComplete"] + "\n\n"
                },
                new Span
                {
                    Text = languageUpdater["LensLGNummer"],
                    TextDecorations = TextDecorations.Underline,
                    GestureRecognizers = {
                        new TapGestureRecognizer
                        {
                            // A single tap on the underlined span runs OpenLinkCommand.
                            NumberOfTapsRequired = 1,
                            Command = OpenLinkCommand
                        }
                    }
                },
                new Span
                {
                    Text = "\n\n" + languageUpdater["LensOverwizard"]
                }
            }
        };

        #endregion

        #region - Constructors

        public AccountMigratorStartPageViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater)
            : base(navigationService, languageUpdater)
        {
            // Kept in this class because both the link command and the formatted text index into
            // it.
            this.languageUpdater = languageUpdater;
        }
        #endregion
    }
}
