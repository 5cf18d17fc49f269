/*
 * A view model for a page where the user changes the app password and turns biometric unlock on or
 * off. The Key, NewKey and KeyCopy setters store the entered text, then raise notifications on the
 * main thread and re-check whether the save command may run. Clicking save runs HandleKeyChange on
 * a background task. It checks the old password against the credential service, then that both new
 * entries match, then the strength flag. Only after all three pass does it ask the persistence
 * context to change its key and store the new password. The biometric toggle writes to Settings
 * and shows a setup popup when it is switched on.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Commands;
using Prism.Navigation;
using UMappe.Helpers;
using UMappe.Persistence.ContextMgmt;
using UMappe.Services.DialogService;
using UMappe.Services.Localization;
using UMappe.Services.Security.Authentication;
using Xamarin.Forms;

namespace UMappe.ViewModels
{
    public class ChangePasswordPageViewModel : BaseViewModel
    {
        private readonly IPersistenceContextBase _persistenceContext;
        private readonly ICredentialService _credentialService;
        private readonly IBiometricAuthentication _biometricAuthentication;
        private readonly IDialogService _dialogService;
        private readonly ILanguageUpdater _languageUpdater;

        /// <summary>
        /// Hidden from debugger variable windows and exposed through SavePasswordCommand.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ICommand _changePasswordButtonClickCommand;

        private string _key;
        private string _newKey;
        private string _keyCopy;
        /// <summary>
        /// Set from outside this class, likely by binding. It gates both the command's CanExecute
        /// and HandleKeyChange.
        /// </summary>
        private bool _passwordStrengthAccepted;

        public ICommand SavePasswordCommand => _changePasswordButtonClickCommand;

        /// <summary>
        /// Fills the localized template with the device's biometric type.
        /// </summary>
        public string UseBiometricAuthText => string.Format(_languageUpdater[LocalizationResourceNames.UseBiometricAuth],
            _biometricAuthentication.BiometricAuthenticationType);

        public bool UseBiometricAuth
        {
            get => Settings.UseBiometricAuth;
            set
            {
                var same = value == Settings.UseBiometricAuth;
                var setNewValue = value;

                // Returning on an unchanged value stops a repeated notification from opening the
                // setup popup again.
                if (same)
                    return;

                // Fire-and-forget, so the setter returns before setup finishes.
                Task.Run(async () =>
                {
                    if (setNewValue)
                        await SetupBiometricAuthentication();
                    else
                        Settings.UseBiometricAuth = false;
                });
                // This can run before the background task completes. When switching on, the getter
                // still returns false until SetupBiometricAuthentication stores the popup result
                // and raises the notification again.
                Device.BeginInvokeOnMainThread(() => { RaisePropertyChanged(nameof(UseBiometricAuth)); });
            }
        }

        public bool BiometricAuthControlEnabled => _biometricAuthentication.IsAvailable;

        public string Key
        {
            get => _key;
            set
            {
                _key = value;
                // The cast holds because the constructor creates the command as a DelegateCommand.
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(Key));
                    ((DelegateCommand) SavePasswordCommand).RaiseCanExecuteChanged();
                });
            }
        }

        public string NewKey
        {
            get => _newKey;
            set
            {
                _newKey = value;
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(NewKey));
                    ((DelegateCommand) SavePasswordCommand).RaiseCanExecuteChanged();
                });
            }
        }

        public string KeyCopy
        {
            get => _keyCopy;
            set
            {
                _keyCopy = value;
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(KeyCopy));
                    ((DelegateCommand) SavePasswordCommand).RaiseCanExecuteChanged();
                });
            }
        }

        public bool PasswordStrengthAccepted
        {
            get => _passwordStrengthAccepted;
            set
            {
                _passwordStrengthAccepted = value;
                Device.BeginInvokeOnMainThread(() => { RaisePropertyChanged(nameof(PasswordStrengthAccepted)); });
            }
        }

        public ChangePasswordPageViewModel(
            INavigationService navigationService,
            IPersistenceContextBase persistenceContext,
            ICredentialService credentialService,
            IBiometricAuthentication biometricAuthentication,
            IDialogService dialogService,
            ILanguageUpdater languageUpdater) : base(navigationService, languageUpdater)
        {
            _persistenceContext = persistenceContext;
            _credentialService = credentialService;
            _biometricAuthentication = biometricAuthentication;
            _changePasswordButtonClickCommand = new DelegateCommand(OnChangePasswordButtonClick, OnChangePasswordButtonCanClick);
            _dialogService = dialogService;
            _languageUpdater = languageUpdater;
        }

        private async Task SetupBiometricAuthentication()
        {
            var pwAccepted = await _biometricAuthentication.SetupBiometricAuthenticationPopup();

            // A declined or failed popup stores false, so biometric unlock stays off.
            Settings.UseBiometricAuth = pwAccepted;
            await Device.InvokeOnMainThreadAsync(() => { RaisePropertyChanged(nameof(UseBiometricAuth)); });
        }

        private bool OnChangePasswordButtonCanClick()
        {
            // Only the lengths of the two new entries are compared here. For example, "abc" and
            // "abd" both have length 3 and enable the button, and HandleKeyChange then rejects
            // them. Two null entries also compare equal.
            return Key?.Length > 0 &&
                   PasswordStrengthAccepted &&
                   NewKey?.Length == KeyCopy?.Length;
        }

        private async Task HandleKeyChange()
        {
            // Ordinal comparison is an exact, case-sensitive character match.
            if (string.CompareOrdinal(Key, _credentialService.AppPassword) != 0)
            {
                await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizationResourceNames.Error],
                    _languageUpdater[LocalizationResourceNames.WrongOldPassword],
                    _languageUpdater[LocalizationResourceNames.OK]);
                return;
            }

            if (string.CompareOrdinal(NewKey, KeyCopy) != 0)
            {
                await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizationResourceNames.Error],
                    _languageUpdater[LocalizationResourceNames.PasswordsDontMatch],
                    _languageUpdater[LocalizationResourceNames.OK]);
                return;
            }

            // Repeats the CanExecute condition because the flag can change after the button was
            // enabled.
            if (!PasswordStrengthAccepted)
            {
                await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizationResourceNames.PasswordTooSimple],
                    _languageUpdater[LocalizationResourceNames.PasswordMustBeShorter],
                    _languageUpdater[LocalizationResourceNames.OK]);
                return;
            }

            // The stored AppPassword is updated only after ChangeKey succeeds. On failure, the
            // credential service keeps the old password in step with the unchanged persistence
            // key.
            if (!_persistenceContext.ChangeKey(NewKey))
            {
                await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizationResourceNames.Error],
                    _languageUpdater[LocalizationResourceNames.NotPossibleToChangePassword],
                    _languageUpdater[LocalizationResourceNames.OK]);
            }
            else
            {
                _credentialService.AppPassword = NewKey;
                await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizationResourceNames.Done],
                    _languageUpdater[LocalizationResourceNames.PasswordChanged],
                    _languageUpdater[LocalizationResourceNames.OK]);
                // Each setter fires in turn. The empty Key makes CanExecute false, so the button
                // disables until new input arrives.
                Key = NewKey = KeyCopy = string.Empty;
            }
        }

        private void OnChangePasswordButtonClick()
        {
            // Runs the checks off the UI thread. The property setters send their notifications
            // back through Device.BeginInvokeOnMainThread.
            Task.Run(HandleKeyChange);
        }
    }
}
