/*
 * Runs the licence purchase page: when the page is shown, it reads the stored licence on a
 * background task. If the licence is already Premium, it shows an installed message and disables
 * the buy button; otherwise it asks the store for the price and enables the button. The purchase
 * and restore commands also run their work through Task.Run. On success they mark Settings.License
 * as Premium, change the price label, send a statistics request and show a dialog. Because these
 * properties are set from background tasks, their change notifications are posted to the main
 * thread. The page texts pick translations by the neutral-version and iOS flags.
 */
using Prism.Commands;
using Prism.Logging;
using Prism.Navigation;
using System;
using System.Windows.Input;
using UMappe.Configuration;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Helpers.Constants;
using UMappe.Services.DialogService;
using UMappe.Services.InAppPurchase;
using UMappe.Services.Localization;
using UMappe.Services.Statistics;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace UMappe.ViewModels
{
    public class BuyLicensePageViewModel : BaseViewModel
    {
        private readonly IDialogService dialogService;
        private readonly ILanguageUpdater languageUpdater;
        private readonly IInAppPurchaseManager inAppPurchaseManager;
        private readonly IConfigManager configManager;
        private readonly IStatisticsManager statisticsManager;
        /// <summary>
        /// Bound price label. It is set from Task.Run work in several methods, so the notification
        /// is queued with BeginInvokeOnMainThread rather than raised on the calling thread. A
        /// notification is raised even when the value is unchanged.
        /// </summary>
        public string SubscriptionPrice 
        { 
            get => subscriptionPrice; 
            set 
            { 
                subscriptionPrice = value; 
                Device.BeginInvokeOnMainThread(() => { RaisePropertyChanged(nameof(SubscriptionPrice)); }); 
            } 
        }
        /// <summary>
        /// Enabled state of the buy button. It is set to false when a purchase starts, after a
        /// successful purchase or restore, and when the licence is already Premium. It becomes true
        /// only after the price has been loaded.
        /// </summary>
        public bool SubscriptionButtonActive 
        { 
            get => subscriptionButtonActive; 
            set 
            { 
                subscriptionButtonActive = value; 
                Device.BeginInvokeOnMainThread(() => { RaisePropertyChanged(nameof(SubscriptionButtonActive)); }); 
            } 
        }
        /// <summary>
        /// The header is looked up on every get, so it follows the current language. The neutral
        /// version and the other version use different keys.
        /// </summary>
        public string BuyLicensePageHeaderString { get => configManager.IsNeutralVersion ? languageUpdater[TranslationKeys
                                                    .BuyLicensePageNeutralApp_HeaderString] : languageUpdater[TranslationKeys
                                                    .BuyLicensePageFkA_HeaderString]; }
        /// <summary>
        /// The translated format string gets its placeholder filled with an empty string in the
        /// neutral version, and with the TranslationKeys value itself otherwise.
        /// </summary>
        public string BuyLicensePageTextString { get => string.Format(languageUpdater[TranslationKeys.BuyLicensePage_HeaderAdditionalInformation], 
                                                configManager.IsNeutralVersion ? "" : TranslationKeys.BuyLicensePageFkA_PageAdditionalInformation); }
        /// <summary>
        /// Each of the five footer bullets picks the App Store text when IOSDevice is set and the
        /// Google Play text otherwise. None of them is cached.
        /// </summary>
        public string PageFooterBulletOne { get => configManager.IOSDevice ? languageUpdater[TranslationKeys.BuyLicensePageFooter_AppStoreBulletOne] :
                                               languageUpdater[TranslationKeys.BuyLicensePageFooter_GooglePlayBulletOne]; }
        public string PageFooterBulletTwo { get => configManager.IOSDevice ? languageUpdater[TranslationKeys.BuyLicensePageFooter_AppStoreBulletTwo] : 
                                                languageUpdater[TranslationKeys.BuyLicensePageFooter_GooglePlayBulletTwo]; }
        public string PageFooterBulletThree { get => configManager.IOSDevice ? languageUpdater[TranslationKeys.BuyLicensePageFooter_AppStoreBulletThree] : 
                                                    languageUpdater[TranslationKeys.BuyLicensePageFooter_GooglePlayBulletThree]; }
        public string PageFooterBulletFour { get => configManager.IOSDevice ? languageUpdater[TranslationKeys.BuyLicensePageFooter_AppStoreBulletFour] :
                                                    languageUpdater[TranslationKeys.BuyLicensePageFooter_GooglePlayBulletFour]; }
        public string PageFooterBulletFive { get => configManager.IOSDevice ? languageUpdater[TranslationKeys.BuyLicensePageFooter_AppStoreBulletFive] :
                                                    languageUpdater[TranslationKeys.BuyLicensePageFooter_GooglePlayBulletFive]; }

        private ICommand _updateSubscriptionPriceCommand;
        private ICommand _purchaseSubscriptionCommand;
        private ICommand _restoreSubscriptionCommand;
        private bool subscriptionButtonActive;
        private string subscriptionPrice;
        /// <summary>
        /// The licence last read from or written to Settings.License. It is shared by
        /// CheckAndUpdateSubscriptionButtonStatus and UpdateLicense.
        /// </summary>
        private License zugelassenerZertifikatsherausgeber;

        /// <summary>
        /// Private and not bindable; it is only executed from
        /// CheckAndUpdateSubscriptionButtonStatus.
        /// </summary>
        private ICommand UpdateSubscriptionPriceCommand => _updateSubscriptionPriceCommand;

        public ICommand PurchaseSubscriptionCommand => _purchaseSubscriptionCommand;

        public ICommand RestoreSubscriptionCommand => _restoreSubscriptionCommand;

        public BuyLicensePageViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater, IDialogService dialogService, 
            IInAppPurchaseManager inAppPurchaseManager, IConfigManager configManager, IStatisticsManager statisticsManager)
                : base(navigationService, languageUpdater)
        {
            this.dialogService = dialogService;
            this.languageUpdater = languageUpdater;
            this.inAppPurchaseManager = inAppPurchaseManager;
            this.configManager = configManager;
            this.statisticsManager = statisticsManager;

            // The commands are created once. None has a CanExecute predicate, so every Execute
            // call starts its handler.
            _updateSubscriptionPriceCommand = new DelegateCommand(UpdateSubscriptionPriceCommandHandler);
            _purchaseSubscriptionCommand = new DelegateCommand(PurchaseSubscriptionCommandHandler);
            _restoreSubscriptionCommand = new DelegateCommand(RestoreSubscriptionCommandHandler);
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // The check task is not awaited, so navigation finishes before the licence status or
            // price is known.
            base.OnNavigatedTo(parameters);

            //Do your look up and update when the page is displayed
            System.Threading.Tasks.Task.Run(() => CheckAndUpdateSubscriptionButtonStatus());
        }
        /// <summary>
        /// If the store returns "4,99 €", the label becomes "4,99 €/Jahr " followed by the
        /// translated text. A null or empty price leaves only the translated text. The button is
        /// enabled in both cases.
        /// </summary>
        async private System.Threading.Tasks.Task UpdateSubscriptionMenuString()
        {
            //To get the price for the subscription
            var subscriptionPrice = await inAppPurchaseManager.GetSubscriptionPrice();

            SubscriptionPrice = string.IsNullOrEmpty(subscriptionPrice) ? $"{languageUpdater[TranslationKeys.PrufsignatureBuyLicense_SubscriptionPrice]}" : 
                $"{subscriptionPrice}/Jahr {languageUpdater[TranslationKeys.PrufsignatureBuyLicense_SubscriptionPrice]}";

            //activate the subscription button once the price is known
            SubscriptionButtonActive = true;
        }
        /// <summary>
        /// Keeps every other value of an existing stored licence and changes only Type to Premium.
        /// With no stored licence, a new License is created. It is called only after a successful
        /// purchase or restore.
        /// </summary>
        private void UpdateLicense()
        {
            // the store has just written the expiry date into the stored licence
            zugelassenerZertifikatsherausgeber = Settings.License ?? new License();

            //set the user's license type upon successful purchase.
            zugelassenerZertifikatsherausgeber.Type = LicenseType.Premium;
            // Writing the licence back is what makes the next
            // CheckAndUpdateSubscriptionButtonStatus run take the Premium branch.
            Settings.License = zugelassenerZertifikatsherausgeber;
        }
        private void CheckAndUpdateSubscriptionButtonStatus()
        {
            zugelassenerZertifikatsherausgeber = Settings.License;
            // The null-conditional check treats a missing licence as non-Premium, so the price
            // gets loaded.
            if (zugelassenerZertifikatsherausgeber?.Type == LicenseType.Premium)
            {
                //update the label for the subscription price.
                SubscriptionPrice = languageUpdater[TranslationKeys.PrufsignatureBuyLicense_NeuronalePrüfsignatureInstalled];

                //disable the subscription button if license is already purchased
                SubscriptionButtonActive = false;
            }
            else
            {
                //load the subscription price and activate the subscription button
                UpdateSubscriptionPriceCommand.Execute(null);
            }
        }
        /// <summary>
        /// Neither failure branch sets SubscriptionButtonActive back to true. The button stays
        /// disabled until OnNavigatedTo runs the check again.
        /// </summary>
        async private System.Threading.Tasks.Task Subscribe()
        {
            //deactivate the subscription command button while the purchase is running
            SubscriptionButtonActive = false;

            //purchase the in app purchase item with the help of the StoreManager
            bool check = await inAppPurchaseManager.PurchaseSubscription();
            //if subscription is successfuly, then inform the user with the license as current then save the purchased in app item in their license configuration.
            if (check)
            {
                SubscriptionButtonActive = false; //deactivate the subscription command button

                // When the stored purchase ID equals this fixed identifier, only a thank-you
                // dialog is shown. The licence, the price label and the statistics request are all
                // left untouched in that case.
                if (Settings.PurchaseID == "298a0e26-5875-4884-9238-03b8923216cb")
                {
                    await dialogService.DisplayAlertAsync(languageUpdater[UmappeResources.ThankyouTitle], languageUpdater[UmappeResources.ThankyouMsg], languageUpdater[BaseResources.OK]);
                }
                else
                {
                    //Once a purchase is successfully then there is an implication that the subscription will be paid. Therefore update the License
                    UpdateLicense();

                    // Replaces the price label so it no longer offers a subscription once the
                    // licence is Premium.
                    SubscriptionPrice = languageUpdater[TranslationKeys.PrufsignatureBuyLicense_SubscriptionInstalled];

                    // The statistics request is awaited before the success dialog. The user sees
                    // the dialog only after it finishes, and an exception here would skip the
                    // dialog.
                    await statisticsManager.ExecuteStatisticsRequest();

                    await dialogService.DisplayAlertAsync(languageUpdater[UmappeResources.PurchaseSuccessTitle], languageUpdater[UmappeResources.PurchaseSuccessMsg], languageUpdater[BaseResources.OK]);
                }
            }
            else
            {
                //check if the purchase exception is empty - an indicator that user has cancelled the buy license page prior purchasing subscription.
                if ( string.IsNullOrEmpty(inAppPurchaseManager.GetPurchaseExceptionMessage()))
                {
                    // An empty purchase exception message leads to the generic failed message
                    // under the purchase title.
                    await dialogService.DisplayAlertAsync(languageUpdater[UmappeResources.PurchaseTitle], languageUpdater[UmappeResources.PurchaseFailed], languageUpdater[BaseResources.OK]);
                }
                else
                {
                    // A non-empty exception message leads to a different failure text under the
                    // thank-you title.
                    await dialogService.DisplayAlertAsync(languageUpdater[UmappeResources.ThankyouTitle], languageUpdater[UmappeResources.PurchaseFailedMsg], languageUpdater[BaseResources.OK]);
                }            
            }
        }
        async private System.Threading.Tasks.Task Restore()
        {
            // Only InAppPurchaseStates.PURCHASED counts as restored. Every other state leads to
            // the failed-restore dialog, and the licence and button stay unchanged.
            var wasPurchased = await inAppPurchaseManager.WasSubscriptionPurchased();
            if (wasPurchased == InAppPurchaseStates.PURCHASED)
            {
                //To save the User License configuration upon restore for Premium.
                UpdateLicense();

                // Same order as a successful purchase: the licence is updated first, then the
                // label and the button, then statistics, and finally the dialog.
                SubscriptionPrice = languageUpdater[TranslationKeys.PrufsignatureBuyLicense_SubscriptionInstalled];

                //After success of restore, deactivate the purchase button
                SubscriptionButtonActive = false;

                await statisticsManager.ExecuteStatisticsRequest();

                await dialogService.DisplayAlertAsync(languageUpdater[UmappeResources.PurchaseRestored], languageUpdater[UmappeResources.PurchaseRestoredMessage], 
                    languageUpdater[BaseResources.OK]);
            } 
            else
            {
                // The failure dialog reuses the restore title and only swaps the message.
                await dialogService.DisplayAlertAsync(languageUpdater[UmappeResources.PurchaseRestored], languageUpdater[UmappeResources.PurchaseRestoredFailedMessage], 
                    languageUpdater[BaseResources.OK]);
            }           
        }
        /// <summary>
        /// Each handler wraps its async method in Task.Run, so Execute returns at once and the
        /// store calls stay off the UI thread.
        /// </summary>
        private void UpdateSubscriptionPriceCommandHandler()
        {
            System.Threading.Tasks.Task.Run(() => UpdateSubscriptionMenuString());
        }
        private void PurchaseSubscriptionCommandHandler()
        {
            //To avoid a breakout of UI when processing is taking long, a thread like call the purchase of subscription.
            System.Threading.Tasks.Task.Run(() => Subscribe());
        }
        private void RestoreSubscriptionCommandHandler()
        {
            // Nothing here disables the buttons while a restore is running. Repeated taps each
            // start their own Restore task.
            System.Threading.Tasks.Task.Run(() => Restore());
        }
    }
}
