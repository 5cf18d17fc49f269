/*
 * Prism dialog view model that checks a typed password against the authenticator and closes with a
 * result for its caller. OnDialogOpened reads the caller's option to decide whether the save
 * toggle is usable. AcceptCommand verifies the password, keeps it for the session and, if the save
 * flag is set, stores it too. DeclineCommand closes with the declined flag instead. Both close by
 * raising RequestClose, which the dialog host subscribes to.
 */
using System;
using System.Windows.Input;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using UMappe.Services.Localization;
using UMappe.ViewModels;
using Prism.AppModel;
using UMappe.Services.Security;
using UMappe.Services.Security.Authentication;
using Xamarin.Forms;

namespace UMappe.Dialogs
{
    public class AuthPasswordDialogViewModel : BaseViewModel, IDialogAware, IAutoInitialize
    {
        // Names of the dialog's parameters: the result it closes with, and the option of its caller
        private const string PasswordVerificationFinished = nameof(PasswordVerificationFinished);
        private const string PasswordCreationDeclined = nameof(PasswordCreationDeclined);
        private const string HidePasswordSavingToggle = nameof(HidePasswordSavingToggle);

        private readonly IAuthenticator authenticator;

        private readonly ICredentialService credentialService;
        public AuthPasswordDialogViewModel(INavigationService navigationService,
                                           ILanguageUpdater languageUpdater,
                                           IAuthenticator authenticator,
                                           ICredentialService credentialService) : base(navigationService, languageUpdater)
        {
            this.authenticator = authenticator;
            this.credentialService = credentialService;
        }

        private ICommand acceptCommand;
        private ICommand declineCommand;

        public ICommand AcceptCommand => acceptCommand ?? (acceptCommand = new DelegateCommand(Accept));

        private void Accept()
        {
            // The empty check short-circuits, so the authenticator is only asked about a non-empty
            // password, and its out value is discarded.
            if (!string.IsNullOrEmpty(AuthPassword) && authenticator.Authenticate(AuthPassword, Models.KeyType.AuthenticationPasswordKey, out _))
            {
                // A verified password is always kept for the session; it becomes the stored
                // credential only when the user asked to save it.
                credentialService.SessionAuthenticationPassword = AuthPassword;

                if (SaveAuthPassword)
                {
                    credentialService.AuthenticationPassword = AuthPassword;
                    SaveAuthPassword = true;
                }

                // The caller reads PasswordVerificationFinished as true here; with no subscriber
                // to RequestClose the dialog simply stays open.
                RequestClose?.Invoke(new DialogParameters()
                {
                    {
                        PasswordVerificationFinished, true
                    }});
                return;
            }

            // A rejected or empty password clears the save choice, so a later retry starts
            // unchecked.
            SaveAuthPassword = false;
            RequestClose?.Invoke(new DialogParameters()
            {
                {
                    PasswordVerificationFinished, false
                }});
        }

        public ICommand DeclineCommand => declineCommand ?? (declineCommand = new DelegateCommand(Decline));

        private void Decline()
        {
            // Declining sets only PasswordCreationDeclined, so PasswordVerificationFinished is
            // absent from the result.
            RequestClose?.Invoke(new DialogParameters()
            {
                {
                    PasswordCreationDeclined, true
                }});
        }

        private string authPassword;

        public string AuthPassword
        {
            get => authPassword;
            set
            {
                authPassword = value;
                RaisePropertyChanged(nameof(AuthPassword));
            }
        }

        private bool saveAuthPassword;

        /// <summary>
        /// Prism fills this from the initialization parameter keyed SaveAuthPassword, which sets
        /// the toggle's starting state.
        /// </summary>
        [AutoInitialize("SaveAuthPassword", false)]
        public bool SaveAuthPassword
        {
            get => saveAuthPassword;
            set
            {
                saveAuthPassword = value;
                RaisePropertyChanged(nameof(SaveAuthPassword));
            }
        }

        private bool savePwdToggleIsEnabled;

        public bool SavePwdToggleIsEnabled
        {
            get => savePwdToggleIsEnabled;
            set
            {
                savePwdToggleIsEnabled = value;
                RaisePropertyChanged(nameof(SavePwdToggleIsEnabled));
            }
        }

        public double PopupWidth
        {
            // Tracks the current main page, e.g. a 400-unit-wide page gives a 340-unit popup.
            get => Application.Current.MainPage.Width * 0.85; 
        }

        public bool CanCloseDialog() => true;

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // A caller passing HidePasswordSavingToggle as true disables the save toggle; false
            // enables it.
            if (parameters.TryGetValue<bool>(HidePasswordSavingToggle, out var hidePwdSavingToggle))
            {
                SavePwdToggleIsEnabled = !hidePwdSavingToggle;
            }
            else
            {
                // Without the parameter the toggle stays usable.
                SavePwdToggleIsEnabled = true;
            }
        }

        /// <inheritdoc />
        public event Action<IDialogParameters> RequestClose;
    }
}
