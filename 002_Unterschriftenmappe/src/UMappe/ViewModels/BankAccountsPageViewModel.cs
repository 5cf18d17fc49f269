/*
 * View model for a page listing bank accounts, with commands to import, create, show, swipe and
 * delete them. Accounts are loaded from the account provider on a background task each time the
 * page appears, and the whole collection is replaced. Navigation to the page runs the migration
 * prompts in a fixed order, driven by flags in Settings. Deleting works in two steps: a swipe
 * records the row index in shared state, and the delete command later reads that index to remove
 * the account, update the license and run the LMS request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Navigation;
using Syncfusion.ListView.XForms;
using UMappe.Configuration;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Navigation;
using UMappe.Resources.Strings;
using UMappe.Services;
using UMappe.Services.DialogService;
using UMappe.Services.Localization;
using UMappe.Services.LMS;
using UMappe.Services.Provider;
using Xamarin.Forms;

namespace UMappe.ViewModels
{
    public partial class BankAccountsPageViewModel : BaseViewModel
    {
        // Private Fields
        private readonly IAccountProvider _accountProvider;
        private readonly ILMSManager _LMSManager;
        private readonly IDialogService _dialogService;
        private readonly ILanguageUpdater _languageUpdater;
        private readonly IConfigManager _configManager;
        private readonly IOldSignatureApp _oldSignatureApp;
        /// <summary>
        /// Written by OnSwipeEnded and read by DeleteAccountAsyncTask, so a swipe must come before
        /// a delete; -1 means no row is selected and turns delete into a no-op.
        /// </summary>
        private int _selectedIndex;
        private double _radialMenuItemWidth;
        private ObservableCollection<AccountEntity> _accounts;

        // Command Fields
        private readonly DelegateCommand _importCommand;
        private readonly DelegateCommand _createCommand;
        private readonly DelegateCommand<object> _swipeEndedCommand;
        private readonly DelegateCommand<object> _showDetailsCommand;
        private readonly DelegateCommand<object> _tappedDeleteCommand;


        // Public Commands
        public DelegateCommand ImportCommand => _importCommand;

        public DelegateCommand CreateCommand => _createCommand;

        public DelegateCommand<object> SwipeEndedCommand => _swipeEndedCommand;

        public DelegateCommand<object> ShowDetailsCommand => _showDetailsCommand;

        public DelegateCommand<object> TappedDeleteCommand => _tappedDeleteCommand;

        // Public Properties
        public ObservableCollection<AccountEntity> Accounts
        {
            get => _accounts;
            // The list is never edited in place here except for deletions; each load swaps in a
            // new collection. The change is raised on the main thread because LoadAccounts runs on
            // a pool thread.
            private set
            {
                _accounts = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(Accounts)));
            }
        }

        public double RadialMenuItemWidth
        {
            get => _radialMenuItemWidth;
            private set
            {
                _radialMenuItemWidth = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(RadialMenuItemWidth)));
            }
        }

        // Public Methods
        public void OnAppearing()
        {
            // Loads off the UI thread and does not wait for the result; the Accounts setter brings
            // the notification back to the main thread.
            _ = Task.Run(() => LoadAccounts());
        }

        /// <summary>
        /// The first-start info is shown before any migration decision. For example, with
        /// MigrationFinished false, MigrationNecessary true and ShowMigrationNecessary false, the
        /// old-app check runs instead of the migration sheet.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            if (Settings.IsFirstStart)
            {
                await ShowMigrationInfo();
            }

            if (Settings.MigrationFinished == false)
            {
                if (Settings.MigrationNecessary && Settings.ShowMigrationNecessary)
                {
                    await AskForMigration();
                }
                else
                {
                    if (await _oldSignatureApp.IsSignatureAppInstalled())
                    {
                        if (Settings.DontRemindMigrationInOldApp == false)
                        {
                            await CheckOldSignatureApp();
                        }
                    }
                }
            }
        }

        // Private Methods
        private async Task AskForMigration()
        {
            // The action sheet returns the text of the chosen button, so the result is compared
            // with the same localized strings. Choosing Sign, or dismissing the sheet, changes no
            // setting, so the sheet is shown again on the next navigation.
            var decision = await _dialogService.DisplayActionSheetAsync(
                _languageUpdater[nameof(AppResources.BankAccounts_ActionSheetAuth_Title)],
                null, null,
                _languageUpdater[nameof(AppResources.BankAccounts_ActionSheetAuth_Authenticate)],
                _languageUpdater[nameof(AppResources.BankAccounts_ActionSheetAuth_Sign)],
                _languageUpdater[nameof(AppResources.Generic_Cancel)]);
            if (decision == _languageUpdater[nameof(AppResources.BankAccounts_ActionSheetAuth_Authenticate)])
            {
                Device.BeginInvokeOnMainThread(() => NavigationService.NavigateToAccountMigratorStartPage());
            }
            else if (decision == _languageUpdater[nameof(AppResources.Generic_Cancel)])
            {
                // After Cancel this sheet is no longer offered, and later navigations fall through
                // to the old-app check.
                Settings.ShowMigrationNecessary = false;
            }
        }

        private void NavigateToImporter() => NavigationService.NavigateToAccountImporterPage();

        private void NavigateToCreator() => NavigationService.NavigateToAccountCreatorAccessParametesPage();

        private void OnSwipeEnded(object parameter)
        {
            // A parameter that is not an int gives -1, so the next delete only resets the swipe.
            _selectedIndex = parameter is int n ? n : -1;
        }

        private void ShowDetails(object parameter)
        {
            // Das wird verwendet, wenn man auf das Element in der Liste tappt.
            _ = Task.Run(() => ShowPage(parameter));
        }

        /// <summary>
        /// Runs without waiting, so the command returns at once while deletion and the LMS request
        /// continue in the background.
        /// </summary>
        private void TappedDelete(object parameter) =>
            _ = Task.Run(() => DeleteAccountAsyncTask(parameter));

        private void LoadAccounts()
        {
            var accounts = _accountProvider.GetAllAccounts();

            // A null result is treated as no accounts, so the bound list is never null.
            if (accounts == null)
            {
                accounts = new List<AccountEntity>();
            }

            Accounts = new ObservableCollection<AccountEntity>(accounts);
        }

        private async Task DeleteAccountAsyncTask(object parameter)
        {
            // Only a recorded swipe index leads to a delete; otherwise the method just resets the
            // swipe below.
            if (_selectedIndex >= 0)
            {
                // Get account from selected index
                var account = Accounts[_selectedIndex];

                // Try to delete the account from device
                var success = _accountProvider.DeleteAccount(account);

                if (success)
                {
                    // The bound collection is changed on the main thread, and the method waits for
                    // that before checking the remaining accounts.
                    await Device.InvokeOnMainThreadAsync(() => Accounts.RemoveAt(_selectedIndex));

                    // Remove license when no account of its bank is left
                    if (Accounts.Any(a => a.BankCodes.Contains(Settings.License?.BankCode ?? string.Empty)) == false)
                    {
                        // The stored license is dropped once no remaining account lists the
                        // license's bank code.
                        Settings.License = null;
                    }

                    // Runs after every successful deletion, whether or not the license was
                    // cleared.
                    await _LMSManager.ExecuteLMSRequest();
                }
            }

            // The swipe is reset in every case, including a failed or skipped delete, so the row
            // closes again.
            await Device.InvokeOnMainThreadAsync(() =>
            {
                if (parameter is SfListView listView)
                {
                    listView.ResetSwipe(false);
                }
            });
        }

        private async Task CheckOldSignatureApp()
        {
            var decision = await _dialogService.DisplayActionSheetAsync(
                _languageUpdater[nameof(AppResources.BankAccounts_ActionSheetMigrationNecessary_Title)],
                null,
                null,
                _languageUpdater[nameof(AppResources.BankAccounts_ActionSheetMigrationNecessary_EnoughMemory)],
                _languageUpdater[nameof(AppResources.BankAccounts_ActionSheetMigrationNecessary_DisplayReminderAnotherDay)]);

            // Only EnoughMemory opens the old app. Any other result, including dismissal, sets
            // DontRemindMigrationInOldApp, so OnNavigatedTo never shows this sheet again.
            if (decision == _languageUpdater[nameof(AppResources.BankAccounts_ActionSheetMigrationNecessary_EnoughMemory)])
            {
                await _oldSignatureApp.OpenSignatureApp();
            }
            else
            {
                Settings.DontRemindMigrationInOldApp = true;
            }
        }

        private async Task ShowMigrationInfo()
        {
            // The message is picked by IOSDevice, so each platform gets the text for its own app
            // store.
            await _dialogService.DisplayAlertAsync(
                _languageUpdater[nameof(AppResources.BankAccounts_Dialog_Migration_Title)],
                _configManager.IOSDevice
                    ? _languageUpdater[nameof(AppResources.BankAccounts_Dialog_Migration_Message_SignatureAppStore)]
                    : _languageUpdater[nameof(AppResources.BankAccounts_Dialog_Migration_Message_SignatureAppPlay)],
                _languageUpdater[nameof(AppResources.Generic_Ok)]);
        }
    }
}
