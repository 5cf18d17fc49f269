/*
 * Backs a star-rating dialog, collects an optional free-text comment and routes the rating. On
 * accept, a background task sends the survey to the statistics manager. A rating of 1 to 3 stars
 * then shows an info alert. A rating of 4 or more opens the platform's store page instead. No
 * stars closes the dialog without sending anything. Each path ends by raising RequestClose with
 * its own dialog parameter, so the opener can tell the outcomes apart.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism;
using Prism.Commands;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services.Dialogs;
using UMappe.Configuration;
using UMappe.Helpers;
using UMappe.Services.DialogService;
using UMappe.Services.Localization;
using UMappe.Services.Statistics;
using UMappe.ViewModels;
using UMappe.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using IDialogService = UMappe.Services.DialogService.IDialogService;

namespace UMappe.Dialogs
{
    public class AppRatingDialogViewModel : BaseViewModel, IDialogAware
    {
        #region Services
        private readonly IDialogService dialogService;
        private readonly IConfigManager configManager;
        private readonly IStatisticsManager statisticsManager;
        private readonly ILanguageUpdater languageUpdater;
        #endregion
        #region Fields
        private ICommand acceptCommand, editorTextChangedCommand;
        /// <summary>
        /// Backing delegate for the RequestClose event; the private methods below invoke it
        /// directly to close the dialog.
        /// </summary>
        private event Action<IDialogParameters> requestClose;
        private int ratingNumber;
        private string ratingText;
        private bool ratingLow, rated;
        private string buttonText;
        #endregion
        #region Commands
        public ICommand AcceptCommand
        {
            get
            {
                if (acceptCommand is null)
                    acceptCommand = new DelegateCommand(AcceptCommandExecute);
                return acceptCommand;
            }
        }
        public ICommand EditorTextChangedCommand
        {
            get
            {
                if (editorTextChangedCommand is null)
                    editorTextChangedCommand = new Command(EditorTextChangedCommandExecute);
                return editorTextChangedCommand;
            }
        }
        #endregion
        #region Methoden

        #region RatingNumber
        /// <summary>
        /// Setting the star count also recomputes IsRatingLow, IsRated and AcceptButtonText, so
        /// bindings never need to set those separately.
        /// </summary>
        public int RatingNumber
        {
            get => ratingNumber;
            set
            {
                ratingNumber = value;
                IsRatingLow = ratingNumber < 4;
                // IsRated's setter stores "value is false and RatingNumber > 0". For 2 stars,
                // IsRatingLow is true, false is passed in and rated becomes true. For 5 stars,
                // true is passed in and rated becomes false. For 0 stars, rated is false.
                IsRated = !IsRatingLow;
                AcceptButtonText = ratingNumber >= 4 ? languageUpdater[Constants.AppRatingDialogOkButtonPositiveText] : languageUpdater[Constants.AppRatingDialogOKButtonNegativeText];
                // The rating may be set off the UI thread, so property-change notifications are
                // marshalled to the main thread; the other setters follow the same pattern.
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(RatingNumber));
                });
            }
        }
        #endregion

        #region RatingText
        public string RatingText
        {
            get => ratingText;
            set
            {
                ratingText = value;
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(RatingText));
                });
            }
        }
        #endregion

        #region IsRatingLow
        public bool IsRatingLow
        {
            get => ratingLow;
            set
            {
                ratingLow = value;
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(IsRatingLow));
                });
            }
        }
        #endregion

        #region IsRated
        public bool IsRated
        {
            get => rated;
            set
            {
                rated = value == false && RatingNumber > 0;
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(IsRated));
                });
            }
        }
        #endregion

        #region AcceptButtonText
        public string AcceptButtonText
        {
            get => buttonText;
            set
            {
                buttonText = value;
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(AcceptButtonText));
                });
            }
        }
        #endregion

        #region PopupWidth
        public double PopupWidth
        {
            get
            {
                // Width is 85% of the main page, e.g. 400 becomes 340. It is computed on each read
                // and no change notification is raised for it.
                return Application.Current.MainPage.Width * 0.85;
            }
        }
        #endregion

        #region SendRatingAsync
        /// <summary>
        /// Runs on a thread-pool thread via AcceptCommandExecute, so every close request is pushed
        /// back to the main thread.
        /// </summary>
        private async Task SendRatingAsync()
        {
            string _handyInfo = GetHandyInfo();
            IConfigManager configManager = PrismApplicationBase.Current.Container.Resolve<IConfigManager>();
            string currentVisitedPage = MatomoTracker.CurrentVisitedPage;
            // Zero stars means nothing was chosen, so the dialog just closes and no survey request
            // is sent.
            bool _exitFeedback = RatingNumber < 1;

            if (_exitFeedback)
            {
                await Device.InvokeOnMainThreadAsync(() =>
                {
                    BackButtonClickedExecute();
                });
                return;
            }

            if (RatingNumber < 4)
            {
                // Low ratings send the user's free text along with the rating.
                await statisticsManager.ExecuteSurveyRequest(_handyInfo, RatingNumber, RatingText, currentVisitedPage, configManager.DeviceID);

                await Device.InvokeOnMainThreadAsync(() =>
                {
                    FeedbackSentExecute();
                });

                // This alert is awaited after the close request has been queued, so it appears
                // once the dialog has been asked to close.
                await dialogService.DisplayAlertAsync(languageUpdater[Constants.Info], languageUpdater[Constants.RatingDescriptionOpenStore], languageUpdater[Constants.OKText]);
            }
            else
            {
                // High ratings send an empty comment, because the user is pointed to the store
                // instead.
                await statisticsManager.ExecuteSurveyRequest(_handyInfo, RatingNumber, string.Empty, currentVisitedPage, configManager.DeviceID);

                // The method is async void and is not awaited, so the close request below does not
                // wait for the browser to open.
                OpenStoreAppRatingDialog();

                await Device.InvokeOnMainThreadAsync(() =>
                {
                    StoreRatingOpenedExecute();
                });
            }
        }
        #endregion

        #region GetHandyInfo
        /// <summary>
        /// Only the current UTC time, formatted with the configured date format, is sent as the
        /// device info string.
        /// </summary>
        private static string GetHandyInfo()
        {
            DateTime now = DateTime.UtcNow;
            return now.ToString(Constants.AppRatingInfoDateFormat);
        }
        #endregion

        #region OpenStoreAppRatingDialog
        private async void OpenStoreAppRatingDialog()
        {
            // The store name depends on the runtime platform and on whether the neutral app
            // variant is configured.
            var storeNameStr = DeviceInfo.Platform == DevicePlatform.iOS
                ? (configManager.IsNeutralVersion ? UMappe.Constants.AppleStoreNameOther : UMappe.Constants.AppleStoreNameUnited)
                : (configManager.IsNeutralVersion ? UMappe.Constants.StoreNameOther : UMappe.Constants.StoreNameUnited);
            // The URL template is chosen by the configuration's iOS flag and gets the store name
            // from above appended to it.
            var url = configManager.IOSDevice
                ? @"https://itunes.apple.com/de/app/" + storeNameStr + @"/id" + Constants.AppRatingStoreID + @"?mt=8"
                : @"https://play.google.com/store/apps/details?id=de." + storeNameStr;

            if (!string.IsNullOrWhiteSpace(url))
                await Browser.OpenAsync(url);
        }
        #endregion

        #region BaseViewModel Handling

        /// <summary>
        /// The base class also receives the navigation service and language updater. The services
        /// kept here are used by the rating flow.
        /// </summary>
        public AppRatingDialogViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater, IDialogService dialogService, IConfigManager configManager, IStatisticsManager statisticsManager) : base(navigationService, languageUpdater)
        {
            this.dialogService = dialogService;
            this.configManager = configManager;
            this.statisticsManager = statisticsManager;
            this.languageUpdater = languageUpdater;
            RatingText = string.Empty;
            // The initial button text uses a different constant from the texts RatingNumber
            // assigns later.
            AcceptButtonText = this.languageUpdater[Constants.InfoAppRatingDialogButtonNegativeText];
            // With RatingNumber still 0, this leaves rated false.
            IsRated = false;
        }
        #endregion

        #region IDialogAware Handling
        public bool CanCloseDialog() => true;

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {

        }

        /// <summary>
        /// Prism's dialog service subscribes here. Any of the three close methods below closes the
        /// dialog only if a handler is attached.
        /// </summary>
        public event Action<IDialogParameters> RequestClose
        {
            add { requestClose += value; }
            remove { requestClose -= value; }
        }
        #endregion

        /// <summary>
        /// Closes without a rating and tells the caller not to show the output-mandate dialog.
        /// </summary>
        private void BackButtonClickedExecute()
        {
            if (requestClose is null)
                return;

            var dialogParameters = new DialogParameters();
            dialogParameters.Add("showOutputMandateDialog", false);
            requestClose(dialogParameters);
        }

        /// <summary>
        /// Closes after a low rating was sent and reports ratingSent = true.
        /// </summary>
        private void FeedbackSentExecute()
        {
            if (requestClose is null)
                return;

            var dialogParameters = new DialogParameters();
            dialogParameters.Add("ratingSent", true);
            requestClose(dialogParameters);
        }

        /// <summary>
        /// Closes after the store page was requested and reports showRatingInfo = false.
        /// </summary>
        private void StoreRatingOpenedExecute()
        {
            if (requestClose is null)
                return;

            var dialogParameters = new DialogParameters();
            dialogParameters.Add("showRatingInfo", false);
            requestClose(dialogParameters);
        }

        /// <summary>
        /// Starts the send without awaiting it, so the command returns at once and the UI thread is
        /// not blocked by the network request.
        /// </summary>
        private void AcceptCommandExecute() =>
            Task.Run(AcceptCommandExecuteAsync);

        private async Task AcceptCommandExecuteAsync()
        {
            await SendRatingAsync();
        }

        private void EditorTextChangedCommandExecute(object Sender)
        {
            // The editor passes its text as the command parameter. Anything that is not a string,
            // including null, is ignored and leaves RatingText unchanged.
            if (!(Sender is string editorText))
                return;
            RatingText = editorText;
        }
        #endregion
    }
}
