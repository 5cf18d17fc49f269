/*
 * Shows a QR scanner once the camera may be used and passes each scanned text to the view model.
 * While the page is visible it listens to the view model, so a change of CameraAccessDenied to
 * false builds the scanner. Each result pauses analysis while ScanResultAction runs. A return of 0
 * stops scanning and calls ValidateImportedSegments, which resumes scanning when it returns false;
 * any other return resumes analysis.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Prism;
using Prism.Ioc;
using UMappe.Extensions;
using UMappe.Services.Localization;
using UMappe.UI.Controls;
using UMappe.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace UMappe.Views.AccountImporter
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AccountImporterQRCodeScanPage : BaseContentPage
	{
        public AccountImporterQRCodeScanPage()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, true);
            // The back button title is looked up under the "Back" key in the language updater
            // resolved from the container.
            NavigationPage.SetBackButtonTitle(this, PrismApplicationBase.Current.Container.Resolve<ILanguageUpdater>()["Back"]);
            NavigationPage.SetHasBackButton(this, true);
        }

        #region Overrides

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (BindingContext is AccountImporterQRCodeScanPageViewModel viewModel)
            {
                // The handler is removed in OnDisappearing, so repeated appearances do not stack
                // subscriptions.
                viewModel.PropertyChanged += ViewModel_PropertyChanged;

                if (!viewModel.CameraAccessDenied)
                    ResetScanner();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (BindingContext is AccountImporterQRCodeScanPageViewModel viewModel)
                viewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        #endregion

        #region Events

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of CameraAccessDenied to false acts; other properties and a change to
            // true are ignored.
            if (BindingContext is AccountImporterQRCodeScanPageViewModel viewModel &&
                string.Equals(e.PropertyName, nameof(AccountImporterQRCodeScanPageViewModel.CameraAccessDenied)) &&
                !viewModel.CameraAccessDenied)
            {
                ResetScanner();
            }
        }

        private void ResetScanner()
        {
            // The scanner is built once per page, so later appearances or property changes reuse
            // it and never add a second view to FrameSection.
            if (QrScannerView != null)
                return;

            AccountImporterQRCodeScanPageViewModel viewModel;

            if (BindingContext is AccountImporterQRCodeScanPageViewModel aipvm)
                viewModel = aipvm;

            else
                return;

            //Initiate Scanner
            QrScannerView = new ZXingScannerView();
            QrScannerView.OnScanResult += r => Device.BeginInvokeOnMainThread(() =>
            {
                // Analysis is paused first, so no new result arrives while the view model handles
                // this one.
                QrScannerView.IsAnalyzing = false;
                var result = viewModel.ScanResultAction(r.Text);

                if (result == 0)
                {
                    // A 0 return stops the camera before validation, which decides whether
                    // scanning resumes.
                    QrScannerView.IsScanning = false;
                    var isSegmentValidationCorrect = viewModel.ValidateImportedSegments();

                    if (!isSegmentValidationCorrect)
                    {
                        QrScannerView.IsScanning = true;
                        QrScannerView.IsAnalyzing = true;
                    }
                }
                else
                {
                    // On a non-zero return the camera keeps running and only analysis is switched
                    // back on.
                    QrScannerView.IsAnalyzing = true;
                }
            });

            // Decoding is limited to QR codes to skip checks for other formats.
            QrScannerView.Options = new MobileBarcodeScanningOptions
            {
                PossibleFormats = new List<ZXing.BarcodeFormat>()
                {
                    ZXing.BarcodeFormat.QR_CODE
                },
                DelayBetweenAnalyzingFrames = 5,
                DelayBetweenContinuousScans = 5
            };

            QrScannerView.IsAnalyzing = true;
            QrScannerView.IsScanning = true;

            FrameSection.Children.Add(QrScannerView);
        }

        #endregion

        /// <summary>
        /// Stays null until ResetScanner builds the view; that null is the guard against building
        /// it twice.
        /// </summary>
        private ZXingScannerView QrScannerView;
    }
}
