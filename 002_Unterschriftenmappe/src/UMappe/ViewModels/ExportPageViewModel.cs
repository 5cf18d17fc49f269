/*
 * Exports every stored account as a series of QR codes protected by a transport password the user
 * types twice. Editing either password field re-checks whether export may start, and that result
 * drives the command's can-execute state. The export command gets the authentication password from
 * the session or saved credentials, opening a dialog if none is found. It then asks for the
 * signature password, authenticates both, and has the account exporter split the data into JSON
 * segments. A 500 ms timer cycles those segments through CurrentQRCodeValue until the QR view is
 * hidden, and the same button then navigates back.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.AccountExporter;
using UMappe.Services.DialogService;
using UMappe.Services.Localization;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using UMappe.Services.Security.Authentication;
using UMappe.Services.XML;
using Xamarin.Forms;
using IDialogService = UMappe.Services.DialogService.IDialogService;
using DialogResult = UMappe.Services.DialogService.DialogResult;

namespace UMappe.ViewModels
{
    public class ExportPageViewModel : BaseViewModel
    {
        private readonly ILanguageUpdater _languageUpdater;
        private readonly IAccountProvider _accountProvider;
        private readonly ICredentialService _credentialsService;
        private readonly IDialogService _dialogService;
        private readonly IAuthenticator _authenticator;
        private readonly IAccountExporter _accountExporter;
        /// <summary>
        /// Created on first access of StartExportCommand and reused after that.
        /// </summary>
        private DelegateCommand _exportCommand = null;
        private bool _enableExportButton = false;
        private bool _qrCodeVisible = false;
        private string _transportPassword = null;
        private string _transportPasswordConfirmation = null;
        /// <summary>
        /// Segments of the latest export; the timer compares its captured array against this field,
        /// so the field also marks which export is current.
        /// </summary>
        private string[] _jsonSegments = null;
        private string _currentqrCodeValue = null;
        private string _exportButtonText = null;
        private bool _passwordStrengthIsCorrect = false;

        /// <summary>
        /// Can-execute reads EnableExportButton, and that property's setter raises
        /// RaiseCanExecuteChanged so the button follows password edits.
        /// </summary>
        public DelegateCommand StartExportCommand => _exportCommand ??= new DelegateCommand(async () =>
        {
            // After a successful export the button shows back text, so a second press lands here;
            // setting QRCodeVisible to false first makes the running timer return false on its
            // next tick.
            if (QRCodeVisible)
            {
                QRCodeVisible = false;
                await NavigationService.GoBackAsync();
            }
            else
            {
                // The session password is preferred; an empty result opens the authentication
                // dialog.
                var authenticationPassword = _authenticationPassword();

                if (string.IsNullOrEmpty(authenticationPassword))
                {
                    await _dialogService.ShowDialog(
                        "AuthPasswordDialog",
                        new DialogParameters() { { "HidePasswordSavingToggle", false } });
                }

                // Read again after the dialog closes so any value the credential service now holds
                // is used; if it is still empty, the wrong-password alert below is shown.
                authenticationPassword = _authenticationPassword();

                if (!string.IsNullOrEmpty(authenticationPassword))
                {
                    // Asks only for the signature password; on acceptance the value is taken from
                    // SessionSignaturePassword.
                    var showPasswordsDialogResult = await _dialogService.ShowDialog(
                        "SignPasswordDialog",
                        new DialogParameters() {
                            { "UserID", string.Empty},
                            { "IsSign", true},
                            { "IsOnlyQuerySignPassword", true}
                            }
                        );

                    if (showPasswordsDialogResult == DialogResult.ACCEPTED)
                    {
                        var signaturePassword = _credentialsService.SessionSignaturePassword;
                        // Cleared as soon as it is read so the signature password does not stay in
                        // the session.
                        _credentialsService.SessionSignaturePassword = string.Empty;
                        // The single & evaluates both Authenticate calls even when the first
                        // fails; success needs both to return true.
                        bool success = _authenticator.Authenticate(authenticationPassword, KeyType.AuthenticationPasswordKey, out DerivedKey authenticationDerivedKey) & _authenticator.Authenticate(signaturePassword, KeyType.SignaturePasswordKey, out DerivedKey signatureDerivedKey);
                        if (success)
                        {
                            // Switching to the QR view and the back text before exporting makes
                            // the next press take the navigate-back branch.
                            QRCodeVisible = true;

                            ExportButtonText = _languageUpdater["BackButtonText"];

                            _jsonSegments = _accountExporter.ExportAllAccountsToJSONSegments(authenticationPassword, signaturePassword, TransportPassword);

                            // With an empty array no timer starts and CurrentQRCodeValue is left
                            // as it was.
                            if (_jsonSegments.Length > 0)
                            {
                                // The counter and the captured array belong to this export alone,
                                // so a later export replacing _jsonSegments makes this timer stop.
                                int i = 0;
                                var segments = _jsonSegments;
                                Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
                                {
                                    if (!QRCodeVisible || segments != _jsonSegments)
                                    {
                                        return false;
                                    }
                                    // Each round shows every segment once, then spends one tick
                                    // resetting: with 3 segments the ticks show 0, 1, 2, hold 2
                                    // while i resets, then show 0 again, so a round takes 2
                                    // seconds.
                                    if (i < _jsonSegments.Length)
                                    {
                                        CurrentQRCodeValue = _jsonSegments[i];
                                        i++;
                                    }
                                    else
                                    {
                                        i = 0;
                                    }
                                    // Returning true keeps the timer running; only the check above
                                    // stops it.
                                    return true;
                                });
                            }
                        }
                        signaturePassword = null;
                    }
                    else
                    {
                        // Shown for any signature dialog result other than ACCEPTED.
                        await _dialogService.DisplayAlertAsync(
                            _languageUpdater["NoAccountPopupTitle"],
                            _languageUpdater["NoAccountPopupMessage"],
                            _languageUpdater["OKMessage"]
                        );
                    }
                }
                else
                {
                    // Reached when no authentication password exists even after the dialog.
                    await _dialogService.DisplayAlertAsync(
                        _languageUpdater["WrongPasswordMessageTitle"],
                        _languageUpdater["WrongPasswordMessage"],
                        _languageUpdater["OKMessage"]
                    );
                }
            }
        }, () => EnableExportButton);

        #region Public Properties
        public bool EnableExportButton
        {
            get => _enableExportButton;
            set
            {
                _enableExportButton = value;
                RaisePropertyChanged(nameof(EnableExportButton));
                // Re-queries can-execute so the command's enabled state matches the new value.
                StartExportCommand.RaiseCanExecuteChanged();
            }
        }

        public bool QRCodeVisible
        {
            get => _qrCodeVisible;
            set
            {
                _qrCodeVisible = value;
                RaisePropertyChanged(nameof(QRCodeVisible));
            }
        }

        public string TransportPassword
        {
            get => _transportPassword;
            set
            {
                _transportPassword = value;
                // Every edit re-evaluates the export condition before the change notification for
                // this property is raised.
                EnableExportButton = isPasswordSetCorrect();
                RaisePropertyChanged(nameof(TransportPassword));
            }
        }

        public string TransportPasswordRepeat
        {
            get => _transportPasswordConfirmation;
            set
            {
                _transportPasswordConfirmation = value;
                // The repeat field triggers the same check, so the fields can be filled in either
                // order.
                EnableExportButton = isPasswordSetCorrect();
                RaisePropertyChanged(nameof(TransportPasswordRepeat));
            }
        }

        public string CurrentQRCodeValue
        {
            get => _currentqrCodeValue;
            set
            {
                _currentqrCodeValue = value;
                RaisePropertyChanged(nameof(CurrentQRCodeValue));
            }
        }

        public string ExportButtonText
        {
            get => _exportButtonText;
            set
            {
                _exportButtonText = value;
                RaisePropertyChanged(nameof(ExportButtonText));
            }
        }

        /// <summary>
        /// Setting this does not re-evaluate EnableExportButton; the new value counts only at the
        /// next password edit or navigation.
        /// </summary>
        public bool PasswordStrengthAccepted
        {
            get => _passwordStrengthIsCorrect;
            set
            {
                _passwordStrengthIsCorrect = value;
                RaisePropertyChanged(nameof(PasswordStrengthAccepted));
            }
        }
        #endregion

        public ExportPageViewModel(
            INavigationService navigationService, 
            ILanguageUpdater languageUpdater, 
            IAccountProvider accountProvider, 
            ICredentialService credentialsService, 
            IDialogService dialogService,
            IAuthenticator authenticator,
            IAccountExporter accountExporter) : 
            base(navigationService, languageUpdater)
        {
            _languageUpdater = languageUpdater;
            _accountProvider = accountProvider;
            _credentialsService = credentialsService;
            _dialogService = dialogService;
            _authenticator = authenticator;
            _accountExporter = accountExporter;
        }

        /// <summary>
        /// Each arrival resets the page to input mode: the QR view is hidden, which also stops a
        /// running timer, the button text is reset, and enablement is recomputed.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            QRCodeVisible = false;

            ExportButtonText = _languageUpdater["ExportPageTransferMessage"];

            EnableExportButton = isPasswordSetCorrect();
        }

        /// <summary>
        /// True only when the provider returns a non-null, non-empty account list, password
        /// strength is accepted, and both fields are non-empty and equal by case-sensitive ordinal
        /// comparison. The provider is queried on every call.
        /// </summary>
        private bool isPasswordSetCorrect()
        {
            List<AccountEntity> allAccounts = _accountProvider.GetAllAccounts();
            bool output = false;

            if (allAccounts != null && allAccounts.Count > 0)
            {
                bool areAccounts = allAccounts.Count > 0;

                if (areAccounts)
                {
                    if (PasswordStrengthAccepted)
                    {
                        if (!string.IsNullOrEmpty(TransportPassword) && !string.IsNullOrEmpty(TransportPasswordRepeat))
                            if (TransportPassword.Equals(TransportPasswordRepeat))
                            {
                                output = true;
                            }
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Returns the session authentication password, or the saved AuthenticationPassword when
        /// the session value is null or empty; the result may still be empty.
        /// </summary>
        private string _authenticationPassword()
        {
            string authenticationPassword = _credentialsService.SessionAuthenticationPassword;

            if (string.IsNullOrEmpty(authenticationPassword))
            {
                authenticationPassword = _credentialsService.AuthenticationPassword;
            }

            return authenticationPassword;
        }
    }
}
