using System.Threading.Tasks;
using Prism.Commands;
using Prism.Navigation;
using UMappe.Configuration;
using UMappe.Entities;
using UMappe.Navigation;
using UMappe.Services;
using UMappe.Services.DialogService;
using UMappe.Services.Localization;
using UMappe.Services.LMS;
using UMappe.Services.Provider;
using Xamarin.Forms;

namespace UMappe.ViewModels
{
    public partial class BankAccountsPageViewModel
    {
        public BankAccountsPageViewModel(
            INavigationService navigationService,
            ILanguageUpdater languageUpdater,
            IAccountProvider accountProvider,
            ILMSManager lmsManager,
            IDialogService dialogService,
            IConfigManager configManager,
            IOldSignatureApp oldSignatureApp) : base(navigationService, languageUpdater)
        {
            _accountProvider = accountProvider;
            _LMSManager = lmsManager;
            _dialogService = dialogService;
            _languageUpdater = languageUpdater;
            _configManager = configManager;
            _oldSignatureApp = oldSignatureApp;

            _importCommand = new DelegateCommand(NavigateToImporter);
            _createCommand = new DelegateCommand(NavigateToCreator);
            _swipeEndedCommand = new DelegateCommand<object>(OnSwipeEnded);
            _showDetailsCommand = new DelegateCommand<object>(ShowDetails);
            _tappedDeleteCommand = new DelegateCommand<object>(TappedDelete);
        }

        /// <summary>
        /// Shows the details (access parameters and key management) of the tapped account.
        /// </summary>
        private async Task ShowPage(object parameter)
        {
            if (parameter is Syncfusion.ListView.XForms.ItemTappedEventArgs tapped)
            {
                parameter = tapped.ItemData;
            }

            if (!(parameter is AccountEntity account))
            {
                return;
            }

            await Device.InvokeOnMainThreadAsync(() => NavigationService.NavigateToAccountCreatorDetailsPage(
                (NavigationParameterKey.Account, account),
                ("NavigatedFrom", "AccountListPage")));
        }
    }
}
