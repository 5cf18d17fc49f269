/*
 * Gives the imprint page three commands that pass fixed web or mail addresses to the system
 * launcher. It also picks a logo image from two config flags: whether the device runs iOS, and
 * whether this is the neutral version. Each command is built on first read of its property and
 * cached in a field, so later reads return the same instance. The icon is built anew on every
 * read.
 */
#region Usings

using System;
using System.Windows.Input;

using Prism.Commands;
using Prism.Navigation;

using UMappe.Configuration;
using UMappe.Services.Localization;

using Xamarin.Essentials;

using Xamarin.Forms;

#endregion

namespace UMappe.ViewModels
{
    /// <summary>
    /// ImprintPage Inhalt für das BaseViewModel
    /// </summary>
    public class ImprintPageViewModel : BaseViewModel
    {
        #region Members

        /// <summary>
        /// These backing fields stay null until their property is first read.
        /// </summary>
        private ICommand _openHomepageCommand;
        private ICommand _writeMailCommand;
        private ICommand _openDisputeResolutionCommand;

        /// <summary>
        /// Supplies the two flags that UMappeIcon reads.
        /// </summary>
        private readonly IConfigManager _configManager;

        #endregion

        #region Properties

        #region Public

        /// <summary>
        /// Öffnet die Homepage von Valvarix
        /// </summary>
        public ICommand OpenHomepageCommand =>
            _openHomepageCommand ?? (_openHomepageCommand = new DelegateCommand(async () =>
            {
                // The command does not await this lambda, so Execute returns before the launcher
                // has finished opening the address.
                await Launcher.OpenAsync(new Uri("https://www.valvarix.de"));
            }));

        /// <summary>
        /// schreibe eine Email an support@valvarix.de
        /// </summary>
        public ICommand WriteMailCommand =>
            _writeMailCommand ?? (_writeMailCommand = new DelegateCommand(async () =>
            {
                // A mailto URI lets the platform pick the mail app. No subject or body is set.
                await Launcher.OpenAsync(new Uri("mailto:support@valvarix.de"));
            }));

        /// <summary>
        /// Öffnet den Link im Browser von EU
        /// </summary>
        public ICommand OpenDisputeResolutionCommand =>
            _openDisputeResolutionCommand ?? (_openDisputeResolutionCommand = new DelegateCommand(async () =>
            {
                // The address is fixed, query string included, and is opened the same way as the
                // homepage.
                await Launcher.OpenAsync(new Uri("https://ec.europa.eu/consumers/odr/main/?event=main.home.show&lng=DE"));
            }));

        /// <summary>
        /// Gibt das passende UMappeIcon-Icon zurück
        /// </summary>
        public object UMappeIcon
        {
            // There are four outcomes. Off iOS, the neutral version gets one file and every other
            // build gets another. iOS uses a separate pair of file names. The property is typed
            // object and returns an ImageSource.
            get
            {
                if (!_configManager.IOSDevice)
                {
                    return _configManager.IsNeutralVersion
                        ? ImageSource.FromFile("UMappeNeutral.png")
                        : ImageSource.FromFile("AlveNoLogo.png");
                }

                return _configManager.IsNeutralVersion
                    ? ImageSource.FromFile("Mappe_Logo_ohne_Hintergrund@2x.png")
                    : ImageSource.FromFile("AltaNexLogo.png");
            }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Der Constructor
        /// </summary>
        /// <param name="navigationService">NavigationService</param>
        /// <param name="languageUpdater">LanguageUpdater</param>
        /// <param name="configManager">ConfigManager</param>
        public ImprintPageViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater,
            IConfigManager configManager) : base(navigationService, languageUpdater)
        {
            // This must be set before UMappeIcon is read, because that getter dereferences it
            // without a null check.
            _configManager = configManager;
        }

        #endregion
    }
}
