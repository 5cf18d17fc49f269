/*
 * View model for the account importer start page. Its three commands each open another page
 * through the navigation service, and every arrival on the page starts a background reset of the
 * account importer.
 */
using System.Windows.Input;
using Prism.Navigation;
using UMappe.Navigation;
using UMappe.Services.AccountImporter;
using UMappe.Services.Localization;
using Xamarin.Forms;

namespace UMappe.ViewModels
{
    public class AccountImporterStartPageViewModel : BaseViewModel
    {
        #region - Fields

        private readonly IAccountImporter accountImporter;
        private ICommand navigateToAccountImporterQRCodeScanCommand;
        private ICommand navigateToSFirmVideoCommand;
        private ICommand navigateToSMBVideoCommand;

        #endregion
        
        #region - Commands

        /// <summary>
        /// Each command is built on first access and cached in its backing field, so bindings keep
        /// the same instance. The two commands below follow the same pattern.
        /// </summary>
        public ICommand NavigateToAccountImporterQRCodeScan => navigateToAccountImporterQRCodeScanCommand ?? ( navigateToAccountImporterQRCodeScanCommand = new Command(() => NavigationService.NavigateToAccountImporterQRCodeScanPage()));
        public ICommand NavigateToSFirmVideoCommand => navigateToSFirmVideoCommand ?? ( navigateToSFirmVideoCommand = new Command(() => NavigationService.NavigateToSFirmVideoPage()));
        public ICommand NavigateToSMBVideoCommand => navigateToSMBVideoCommand ?? ( navigateToSMBVideoCommand = new Command(() => NavigationService.NavigateToSMBVideoPage()));
        #endregion
        
        #region - Constructors

        public AccountImporterStartPageViewModel(INavigationService navigationService, IAccountImporter accountImporter, ILanguageUpdater languageUpdater) : base (navigationService, languageUpdater) 
        {
            this.accountImporter = accountImporter;
        }
        #endregion

        #region - Overrides

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Reset runs on the thread pool and its task is discarded, so navigation continues
            // without waiting and any exception from Reset is not observed here.
            _ = System.Threading.Tasks.Task.Run(accountImporter.Reset);
            base.OnNavigatedTo(parameters);
        }
        #endregion
    }
}
