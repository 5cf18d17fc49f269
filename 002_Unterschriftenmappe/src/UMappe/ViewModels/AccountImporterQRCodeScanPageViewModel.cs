/*
 * View model for a page that imports an account from scanned QR codes, either from one code that
 * carries FKP import data or from a series of segment codes that are collected until the import is
 * complete. On navigation it checks the camera permission on a background task. The view passes
 * each scan to ScanResultAction and later calls ValidateImportedSegments. For FKP data, that call
 * starts a login with stored FKP credentials and then navigates. For segments, it validates them
 * and then navigates to the import password page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Prism.Navigation;
using UMappe.Navigation;
using UMappe.Services.AccountImporter;
using UMappe.Services.DialogService;
using UMappe.Services.FKP;
using UMappe.Services.FKP.Models;
using UMappe.Services.Localization;
using UMappe.Services.Security.SecureVaultStorage;
using Xamarin.Forms;

namespace UMappe.ViewModels
{
    public class AccountImporterQRCodeScanPageViewModel : BaseViewModel
    {
        private readonly IAccountImporter _accountImporter;

        private readonly ILanguageUpdater _languageUpdater;

        private readonly IUMappeSecureStorage _secureStorage;

        private readonly IFKPConnectionManager _fkpConnectionManager;

        private readonly IDialogService _dialogService;

        /// <summary>
        /// Starts as true, so the camera counts as unavailable until the permission check has set
        /// the real status.
        /// </summary>
        private bool _cameraAccessDenied = true;

        public bool CameraAccessDenied
        {
            get => _cameraAccessDenied;
            set
            {
                if (value != _cameraAccessDenied)
                {
                    _cameraAccessDenied = value;

                    // The permission check sets this from a background task, so the change
                    // notification is sent on the main thread. Nothing is raised when the value
                    // does not change.
                    Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(CameraAccessDenied)));
                }
            }
        }

        private string _accountImporterProgress = string.Empty;

        public string AccountImporterProgress
        {
            get => _accountImporterProgress;
            set
            {
                _accountImporterProgress = value;

                // Unlike CameraAccessDenied, this notifies on the calling thread.
                RaisePropertyChanged(nameof(AccountImporterProgress));
            }
        }

        public AccountImporterQRCodeScanPageViewModel(INavigationService navigationService, IAccountImporter accountImporter, ILanguageUpdater languageUpdater, IUMappeSecureStorage secureStorage, IFKPConnectionManager fkpConnectionManager, IDialogService dialogService) : base(navigationService, languageUpdater)
        {
            _accountImporter = accountImporter;
            _languageUpdater = languageUpdater;
            _secureStorage = secureStorage;
            _fkpConnectionManager = fkpConnectionManager;
            _dialogService = dialogService;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Runs the check without blocking navigation. The task is not awaited, so errors in it
            // are not seen here.
            Task.Run(async () =>
            {
                await CheckCameraPermission();
            });
        }

        private async Task CheckCameraPermission()
        {
            // On Android the current status is read first, and the system prompt is shown only
            // when access is not yet granted.
            if (string.Equals(Device.RuntimePlatform, "Android"))
            {
                Xamarin.Essentials.PermissionStatus permissionStatus = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.Camera>();

                if (permissionStatus != Xamarin.Essentials.PermissionStatus.Granted)
                {
                    // The permission prompt has to run on the main thread, so the request is
                    // marshalled there while the status check stays on the background thread.
                    await Device.InvokeOnMainThreadAsync(async () =>
                    {
                        permissionStatus = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.Camera>();
                    });
                }

                CameraAccessDenied = (permissionStatus != Xamarin.Essentials.PermissionStatus.Granted);
            }
            else
            {
                // On other platforms permission is requested straight away on the main thread.
                await Device.InvokeOnMainThreadAsync(RequestCameraPermission);
            }
        }

        private async Task RequestCameraPermission()
        {
            Xamarin.Essentials.PermissionStatus status = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.Camera>();

            CameraAccessDenied = (status != Xamarin.Essentials.PermissionStatus.Granted);
        }

        /// <summary>
        /// Returns how many segments are still missing, or 0 when the scan is FKP import data. A
        /// scan is first tried as FKP data, and only if that fails is it added as a segment.
        /// </summary>
        public int ScanResultAction(string value)
        {
            bool isImportDataValid = FKPImportDataHelper.TryGetImportData(value, out FKPImportData importData);

            if (isImportDataValid)
            {
                _accountImporter.SetFKPImportData(importData);

                return 0;
            }

            SegmentAddingResult accountImporterAddingResult = _accountImporter.AddSegment(value);

            // Example: 2 of 5 segments imported gives 3 left, and the progress text joins the
            // three localized fragments with 2, 5 and 3.
            int numberOfSegmentsLeft = accountImporterAddingResult.SegmentsRequiredForImport - accountImporterAddingResult.SegmentsImported;

            AccountImporterProgress = _languageUpdater["sic_one_segment_imported"] +
                                      accountImporterAddingResult.SegmentsImported +
                                      _languageUpdater["sic_x_segments_imported"] +
                                      accountImporterAddingResult.SegmentsRequiredForImport +
                                      _languageUpdater["sic_two_segments_imported"] +
                                      numberOfSegmentsLeft;

            return numberOfSegmentsLeft;
        }

        public bool ValidateImportedSegments()
        {
            // An FKP import has no segments to validate, so it skips validation and goes to the
            // login.
            bool isFKPImport = _accountImporter.CurrentImportType == ImportType.FKP;

            if (isFKPImport)
            {
                // The login is started without being awaited, so this returns true before the
                // login result is known. Failures are shown by TryFKPLoginAsync itself.
                Task.Run(async () => await TryFKPLoginAsync());

                return true;
            }

            AccountImporterResult accountImporterResult = _accountImporter.Validate();

            // Only these four segment-related failure codes keep the user on the scan page. Any
            // other failure code still leads on to the password page.
            if (accountImporterResult.GetFailureCodes().Contains(AccountImporterFailureCode.InsufficientSegmentsAdded) ||
                accountImporterResult.GetFailureCodes().Contains(AccountImporterFailureCode.IncompleteSegment) ||
                accountImporterResult.GetFailureCodes().Contains(AccountImporterFailureCode.CurrentSegmentNumberInvalid) ||
                accountImporterResult.GetFailureCodes().Contains(AccountImporterFailureCode.NumberOfSegmentsInvalid))
            {
                return false;
            }

            NavigationService.NavigateToAccountImporterImportPasswordPage();

            return true;
        }

        private async Task<bool> TryFKPLoginAsync()
        {
            string userId = _secureStorage.LoadFKPUserID();

            string password = _secureStorage.LoadFKPPassword();

            string bankCode = _secureStorage.LoadFKPBankcode();

            // If any credential is missing, no login is tried. Missing credentials, an exception
            // and an unsuccessful result all show the same alert and return false.
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(bankCode))
            {
                await _dialogService.DisplayAlertAsync(_languageUpdater["app_title"], _languageUpdater["fkp_save_login_for_account_importer_error_message"], _languageUpdater["ok"]);

                return false;
            }

            FKPLoginParameters loginParameters = new FKPLoginParameters()
            {
                BLZ = bankCode,
                UserId = userId,
                Password = password
            };

            FKPLoginResult loginResult = null;

            try
            {
                loginResult = await _fkpConnectionManager.LoginAsync(loginParameters);
            }
            catch (Exception)
            {
                await _dialogService.DisplayAlertAsync(_languageUpdater["app_title"], _languageUpdater["fkp_save_login_for_account_importer_error_message"], _languageUpdater["ok"]);

                return false;
            }

            if (loginResult == null || !loginResult.Success)
            {
                await _dialogService.DisplayAlertAsync(_languageUpdater["app_title"], _languageUpdater["fkp_save_login_for_account_importer_error_message"], _languageUpdater["ok"]);

                return false;
            }

            // This runs on a background task, so navigation is sent to the main thread. The
            // returned bool is not used by ValidateImportedSegments.
            Device.BeginInvokeOnMainThread(() => NavigationService.NavigateToAuthPasswordPage());

            return true;
        }
    }
}
