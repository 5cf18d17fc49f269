using System.Threading.Tasks;
using System.Windows.Input;
using Prism.AppModel;
using Prism.Commands;
using Prism.Navigation;
using UMappe.Configuration;
using UMappe.Entities;
using UMappe.Navigation;
using UMappe.Services.AccountCreator.InitializationLetter;
using UMappe.Services.DialogService;
using UMappe.Services.Localization;
using Xamarin.Forms;

namespace UMappe.ViewModels.AccountCreator
{
    /// <summary>
    /// Last page of the account creator: the keys have been sent to the bank (HIA, INI); the user prints the INI and HIA
    /// letters, signs them and sends them to the bank.
    /// </summary>
    public class AccountCreatorInitPageViewModel : BaseViewModel, IAutoInitialize
    {
        private readonly IInitializationLetterCreator initializationLetterCreator;
        private readonly IDialogService dialogService;
        private readonly ILanguageUpdater languageUpdater;
        private readonly IConfigManager configManager;
        private bool iniLetterCreated;

        public AccountCreatorInitPageViewModel(INavigationService navigationService,
                                               ILanguageUpdater languageUpdater,
                                               IInitializationLetterCreator initializationLetterCreator,
                                               IDialogService dialogService,
                                               IConfigManager configManager) : base(navigationService, languageUpdater)
        {
            this.initializationLetterCreator = initializationLetterCreator;
            this.dialogService = dialogService;
            this.languageUpdater = languageUpdater;
            this.configManager = configManager;

            FirstOptionCommand = new DelegateCommand(CreateIniLetter);
            SecondOptionCommand = new DelegateCommand(() => this.initializationLetterCreator.CreateHIALetter(Account));
            CancelCommand = new DelegateCommand(() => Task.Run(FinishAsync));
        }

        /// <summary>
        /// The account just created.
        /// </summary>
        [AutoInitialize(nameof(NavigationParameterKey.Account))]
        public AccountEntity Account { get; set; }

        /// <summary>
        /// Creates the INI letter (signature key).
        /// </summary>
        public ICommand FirstOptionCommand { get; }

        /// <summary>
        /// Creates the HIA letter (authentication and encryption keys).
        /// </summary>
        public ICommand SecondOptionCommand { get; }

        /// <summary>
        /// Leaves the account creator.
        /// </summary>
        public ICommand CancelCommand { get; }

        private void CreateIniLetter()
        {
            initializationLetterCreator.CreateINILetter(Account);
            iniLetterCreated = true;
        }

        private async Task FinishAsync()
        {
            if (!iniLetterCreated)
            {
                await dialogService.DisplayAlertAsync(languageUpdater["AccountCreatorIniLetterDialogTitle"],
                                                      languageUpdater["AccountCreatorIniLetterText"],
                                                      languageUpdater["Ok"]);
            }

            await Device.InvokeOnMainThreadAsync(() => NavigationService.NavigateToBankAccountsPage(configManager.IOSDevice));
        }
    }
}
