/*
 * Wraps the Plugin.Fingerprint API to detect biometric support, offer its setup in a dialog and
 * run an authentication prompt. The constructor starts two fire-and-forget probes that fill
 * IsAvailable and IsFacedIDAvailable later. Until they finish, both read false, so an early setup
 * popup shows nothing and non-Android devices get the fingerprint label. Prompt texts are
 * localized templates with the biometric type label inserted by string.Format. Failures are logged
 * and reported as false rather than thrown.
 */
using System;
using System.Collections.Generic;
using UMappe.Configuration;
using UMappe.Diagnostics;
using UMappe.Helpers;
using UMappe.Services.DialogService;
using UMappe.Services.Localization;
using UMappe.Services.Security.Authentication;
using System.Threading.Tasks;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
namespace UMappe.Services.Security.Authentication
{
    public class BiometricAuthentication : IBiometricAuthentication
    {
        private readonly IConfigManager configManager;
        private readonly IDialogService dialogService;
        private readonly ILanguageUpdater languageUpdater;
        /// <summary>
        /// Android always gets the generic label; elsewhere a detected face sensor picks face
        /// recognition, otherwise fingerprint. It is recomputed on every read, so it reflects probe
        /// results once they arrive.
        /// </summary>
        public string BiometricAuthenticationType =>
            configManager.AndroidDevice
                ? languageUpdater["biometrischeAuthentifizierung"]
                : (IsFacedIDAvailable ? languageUpdater["Gesichtserkennung"] : languageUpdater["Fingerabdruck"]);
        public bool IsAvailable { get; private set; }
        public bool IsFacedIDAvailable { get; private set; }
        public BiometricAuthentication(IConfigManager configManager,
                                       IDialogService dialogService,
                                       ILanguageUpdater languageUpdater)
        {
            this.configManager = configManager;
            this.dialogService = dialogService;
            this.languageUpdater = languageUpdater;
            this.CheckForBiometricAvailability();
            this.CheckForFacedAvailability();
        }

        /// <summary>
        /// Exceptions from an async void method reach no caller, so the catch is the only place a
        /// failing probe can be handled.
        /// </summary>
        private async void CheckForBiometricAvailability()
        {
            try
            {
                // The false argument asks about biometrics alone, without counting a fallback to
                // device credentials.
                IsAvailable = await CrossFingerprint.Current.IsAvailableAsync(false);
            }
            catch (Exception e)
            {
                this.IsAvailable = false;
                Trace.TraceError(e);
            }
        }

        private async void CheckForFacedAvailability()
        {
            try
            {
                var AuthResult = await CrossFingerprint.Current.GetAuthenticationTypeAsync();
                // Any other result, such as fingerprint or none, leaves this false.
                IsFacedIDAvailable = AuthResult == AuthenticationType.Face;
            }

            catch (Exception e)
            {
                IsFacedIDAvailable = false;
                Trace.TraceError(e);
            }
        }

        /// <summary>
        /// Returns true only when biometrics are available and the user picks the confirm button,
        /// which reuses the title text. An unavailable device gets false without any dialog.
        /// </summary>
        public async Task<bool> SetupBiometricAuthenticationPopup()
        {
            string title = string.Format(languageUpdater["biometrischeAuthentifizierungEinrichten"], BiometricAuthenticationType);

            string body = string.Format(configManager.AndroidDevice
                ? languageUpdater["biometrischeAuthentifizierungEinrichtenAndroidnBody"] :
                languageUpdater["Biometrische Authentifizierung einrichten Body"], BiometricAuthenticationType);
            bool answer = false;
            if (IsAvailable)
            {
                answer = await dialogService.DisplayAlertAsync(title, body,
                    title, languageUpdater["spaeter"]);

            }
            return answer;
        }

        public async Task<bool> Authenticate()
        {
            string title = string.Format(languageUpdater["biometrischeAuthentifizierungEinrichten"], BiometricAuthenticationType);
            string body = string.Format(languageUpdater["biometrischeAuthentifizierungMeldung"], BiometricAuthenticationType);
            var request = new AuthenticationRequestConfiguration(title, body);
            FingerprintAuthenticationResult result;
            try
            {
                result = await CrossFingerprint.Current.AuthenticateAsync(request);
                // Set once the plugin call returns, whether or not the user was authenticated.
                Settings.HasDisplayedBiometricAuthentication = true;
            }
            catch (Exception e)
            {
                Trace.TraceError(e);
                return false;
            }

            if (result.Authenticated)
            {
                return true;
            }
            else if (result.Status != FingerprintAuthenticationResultStatus.Canceled)
            {
                Trace.TraceInformation("Authentifizierungsfehler",
                    new Dictionary<string, string>()
                    {
                        { "Fehlermeldung", result.ErrorMessage },
                        {"Status", result.Status.ToString() }
                    });
            }
            return false;
        }
    }
}
