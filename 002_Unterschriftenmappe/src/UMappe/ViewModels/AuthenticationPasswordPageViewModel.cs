/*
 * Backs a settings page for the authentication password, with two toggles: one keeps the typed
 * password in the credential store, the other requires biometric authentication for it. Neither
 * toggle keeps a field of its own. Each getter reads the current state (a settings flag or whether
 * the credential exists), and each setter starts background work that changes that state. That
 * work then raises PropertyChanged on the main thread, so the bound control shows what was
 * actually stored, not what the user tapped.
 */
using System;
using System.Threading.Tasks;
using Prism.Navigation;
using UMappe.Helpers;
using UMappe.Models;
using UMappe.Services.DialogService;
using UMappe.Services.Localization;
using UMappe.Services.Security;
using UMappe.Services.Security.Authentication;
using UMappe.Views;
using Xamarin.Forms;

namespace UMappe.ViewModels
{
    public class AuthenticationPasswordPageViewModel : BaseViewModel
    {
        private readonly ICredentialService _credentialService;
        private readonly IBiometricAuthentication _biometricAuthentication;
        private readonly IAuthenticator _authenticator;
        private readonly IDialogService _dialogService;
        private readonly ILanguageUpdater _languageUpdater;

        /// <summary>
        /// Inserts the biometric method's type into the localized text template.
        /// </summary>
        public string UseBiometricAuthText => string.Format(_languageUpdater["UseBiometricAuthText"],
            _biometricAuthentication.BiometricAuthenticationType);

        public bool BiometricAuthControlEnabled => _biometricAuthentication.IsAvailable;

        public bool UseBiometricAuth
        {
            get => Settings.UseBiometricAuthForAuthPassword;
            set
            {
                if (value == Settings.UseBiometricAuthForAuthPassword)
                    return;
                // The background task is not awaited. The notification below is queued at once, so
                // bindings re-read the unchanged setting, and SaveUseBiometricAuthAsync raises it
                // again once the popup result is stored.
                Task.Run(async () =>
                {
                    if (value)
                        await SaveUseBiometricAuthAsync();
                    else
                        Settings.UseBiometricAuthForAuthPassword = false;
                });
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(UseBiometricAuth)));
            }
        }

        public bool SaveAuthPassword
        {
            // Checked or not depending only on whether a stored authentication credential exists.
            get => _credentialService.DoCredentialExist(ICredentialService.CREDENTIAL_HEADER_AUTHENTICATION);
            // Fire-and-forget; SaveAuthPasswordAsync raises the change when done.
            set => Task.Run(async () => { await SaveAuthPasswordAsync(value); });
        }

        private string _authPassword;

        public string AuthPassword
        {
            get => _authPassword;
            set
            {
                _authPassword = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(AuthPassword)));
            }
        }

        public AuthenticationPasswordPageViewModel(
            INavigationService navigationService, ICredentialService credentialService,
            IBiometricAuthentication biometricAuthentication, IAuthenticator authenticator, IDialogService dialogService, ILanguageUpdater languageUpdater) :
            base(navigationService, languageUpdater)
        {
            _credentialService = credentialService;
            _biometricAuthentication = biometricAuthentication;
            _authenticator = authenticator;
            _dialogService = dialogService;
            _languageUpdater = languageUpdater;
            // Pre-fills the field with any stored password, so the page shows it on open.
            AuthPassword = _credentialService.AuthenticationPassword;
        }

        private async Task SaveUseBiometricAuthAsync()
        {
            var authenticationSuccess = await _biometricAuthentication.SetupBiometricAuthenticationPopup();
            // A failed or cancelled popup stores false, turning the toggle back off.
            Settings.UseBiometricAuthForAuthPassword = authenticationSuccess;
            await Device.InvokeOnMainThreadAsync(() => RaisePropertyChanged(nameof(UseBiometricAuth)));
        }

        private async Task SaveAuthPasswordAsync(bool doSave)
        {
            // Turning saving on when a credential already exists returns without any notification.
            if (doSave && _credentialService.DoCredentialExist(ICredentialService.CREDENTIAL_HEADER_AUTHENTICATION))
                return;

            if (doSave)
            {
                // A password is stored only if it is non-empty and validates against the
                // authentication password key. Otherwise the user gets an alert and nothing is
                // stored.
                if (!string.IsNullOrEmpty(AuthPassword) &&
                    _authenticator.Authenticate(AuthPassword, KeyType.AuthenticationPasswordKey, out _))
                {
                    _credentialService.AuthenticationPassword = AuthPassword;
                }
                else
                {
                    await _dialogService.DisplayAlertAsync(_languageUpdater["DialogeMessageInvalidPasswordTitle"],
                        _languageUpdater["DialogMessageSaveAuthPassword"], 
                        _languageUpdater["OkButtonCaption"]);
                }
            }
            else
            {
                // Turning saving off removes the stored credential and clears the field.
                _credentialService.DeleteCredential(ICredentialService.CREDENTIAL_HEADER_AUTHENTICATION);
                AuthPassword = string.Empty;
            }

            // Re-reads credential existence, so after a failed validation the toggle shows off
            // again.
            await Device.InvokeOnMainThreadAsync(() => RaisePropertyChanged(nameof(SaveAuthPassword)));
        }
    }
}
