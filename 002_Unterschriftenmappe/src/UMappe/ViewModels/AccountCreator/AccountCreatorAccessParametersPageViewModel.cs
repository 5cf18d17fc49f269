using System.Collections.Generic;
using System.Windows.Input;
using Prism.Commands;
using Prism.Navigation;
using UMappe.Entities;
using UMappe.Navigation;
using UMappe.Services.Localization;
using UMappe.Services.Provider;
using UMappe.Services.Security.SecureVaultStorage;
using Xamarin.Forms;

namespace UMappe.ViewModels.AccountCreator
{
    /// <summary>
    /// First page of the account creator: the user ID (Teilnehmer-ID) of the new EBICS account at the bank of the
    /// Firmenkundenportal; the bank's details follow on the AccountCreatorDetailsPage.
    /// </summary>
    public class AccountCreatorAccessParametersPageViewModel : BaseViewModel
    {
        private readonly DelegateCommand nextCommand;
        private string userId;

        public AccountCreatorAccessParametersPageViewModel(INavigationService navigationService,
                                                           ILanguageUpdater languageUpdater,
                                                           IUMappeSecureStorage secureStorage,
                                                           IBankNameProvider bankNameProvider) : base(navigationService, languageUpdater)
        {
            BankCode = secureStorage.LoadFKPBankcode();
            BankName = bankNameProvider.GetBankNameForAccount(new AccountEntity { BankCodes = new List<string> { BankCode } });

            nextCommand = new DelegateCommand(NavigateToNextPage, () => !string.IsNullOrWhiteSpace(UserId));
        }

        /// <summary>
        /// The Command to navigate to the next page
        /// </summary>
        public ICommand NextCommand => nextCommand;

        /// <summary>
        /// Teilnehmer-ID of the new account.
        /// </summary>
        public string UserId
        {
            get => userId;
            set
            {
                userId = value;
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(UserId));
                    nextCommand.RaiseCanExecuteChanged();
                });
            }
        }

        /// <summary>
        /// Bank code of the bank (the one of the Firmenkundenportal).
        /// </summary>
        public string BankCode { get; }

        public string BankName { get; }

        private void NavigateToNextPage()
        {
            NavigationService.NavigateToAccountCreatorDetailsPage(
                (NavigationParameterKey.MemberId, UserId.Replace(" ", "").ToUpper()),
                (NavigationParameterKey.BlzBic, BankCode),
                (NavigationParameterKey.BankName, BankName),
                // the access data of a new account are entered on the details page (editable as for the account's settings)
                ("NavigatedFrom", "SettingsForAccountPage"));
        }
    }
}
