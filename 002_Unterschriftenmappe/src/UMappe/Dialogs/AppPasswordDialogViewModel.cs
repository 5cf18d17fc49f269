/*
 * Prism dialog view model that asks for the app password and reports the outcome to the dialog
 * host only through the RequestClose event. Accept closes with a "success" flag: if no
 * "initDatabase" credential exists, the flag is the result of logging into the persistence context
 * with the entered password; otherwise it comes from comparing the entry with the stored app
 * password. Decline closes with a "close" flag instead.
 */
using System;
using System.Windows.Input;
using UMappe.Persistence.ContextMgmt;
using UMappe.Services.Localization;
using UMappe.Services.Security.Authentication;
using Xamarin.Forms;
using Prism.AppModel;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using UMappe.ViewModels;

namespace UMappe.Dialogs
{
    public class AppPasswordDialogViewModel : BaseViewModel, IDialogAware, IAutoInitialize
    {
        #region Fields
        private readonly ICredentialService _credentialService;
        private readonly IPersistenceContextBase _persistenceContextBase;
        private ICommand _acceptCommand;
        private ICommand _declineCommand;
        private string _appPassword;
        #endregion Fields

        #region Properties
        #region Commands
        public ICommand AcceptCommand =>
            _acceptCommand ?? (_acceptCommand = new DelegateCommand(() =>
            {
                // Null or empty input closes with success false before any credential or database
                // call.
                if (string.IsNullOrEmpty(AppPassword))
                {
                    RequestClose?.Invoke(new DialogParameters { { "success", false } });
                    return;
                }
                var initDb = false;
                // Without an "initDatabase" credential, the entered password is checked by logging
                // into the persistence context rather than by comparing it with a stored value.
                // Any open connection is logged out first.
                if (!_credentialService.DoCredentialExist("initDatabase"))
                {
                    if (_persistenceContextBase.Connection != null)
                    {
                        _persistenceContextBase.Logout();
                    }
                    initDb = true;
                }
                if (initDb)
                {
                    // The success flag is exactly Login's boolean result.
                    RequestClose?.Invoke((_persistenceContextBase.Login(AppPassword)) ? new DialogParameters { { "success", true } } : new DialogParameters { { "success", false } });
                    return;
                }
                // Ordinal comparison is case-sensitive and culture-independent, so "abc" against a
                // stored "ABC" gives success false.
                if (RequestClose != null)
                    RequestClose(string.CompareOrdinal(AppPassword, _credentialService.AppPassword) == 0 ? new DialogParameters { { "success", true } } : new DialogParameters { { "success", false } });
            }));

        public ICommand DeclineCommand =>
            _declineCommand ?? (_declineCommand = new DelegateCommand(() =>
            {
                // These parameters carry no "success" key.
                RequestClose?.Invoke(new DialogParameters { { "close", true } });
            }));
        #endregion Commands
        #region Data
        public string AppPassword
        {
            get => _appPassword;
            set
            {
                _appPassword = value;
                // Change notification is raised on every set, even when the value is unchanged.
                RaisePropertyChanged(nameof(AppPassword));
            }
        }

        /// <summary>
        /// Recomputed on each read, for example a page 400 wide gives 340.
        /// </summary>
        public double PopupWidth => Application.Current.MainPage.Width * 0.85;

        #endregion Data
        #endregion Properties
        #region Constructors
        public AppPasswordDialogViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater, ICredentialService credentialService, IPersistenceContextBase persistenceContextBase) :
            base(navigationService, languageUpdater)
        {
            _credentialService = credentialService;
            _persistenceContextBase = persistenceContextBase;
        }
        #endregion Constructors

        #region Methods
        #region IDialogAware
        /// <summary>
        /// Closing is never blocked.
        /// </summary>
        public bool CanCloseDialog() => true;

        public void OnDialogClosed(){}

        public void OnDialogOpened(IDialogParameters parameters){}

        public event Action<IDialogParameters> RequestClose;
        #endregion IDialogAware
        #endregion Methods
    }
}
