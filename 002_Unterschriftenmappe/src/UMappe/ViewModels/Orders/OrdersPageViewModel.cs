/*
 * Drives the page that lists bank orders awaiting signature: it fetches orders for the selected
 * origin (index 0 FKP, index 1 EBICS), narrows them by marking and selection, and starts signing
 * through a key dialog. Refresh, origin changes and signing run on background tasks, so the
 * bindable setters raise PropertyChanged through Device.BeginInvokeOnMainThread, and selection
 * edits are marshalled to the main thread. The selection collection is the hub.
 * OnCollectionChanged snapshots it, and ApplySigningControlModeOfSelection derives the signing
 * mode from the first selected order and rebuilds Orders from _allOrders via FilterOrders. Setting
 * IsSigned then starts SignUTOrdersAsync or SignEUOrdersAsync according to that mode. On the first
 * navigation after sleep, unconfirmed bank keys of FKP accounts are fetched, shown as SHA-256
 * hashes and, once confirmed, delivered through the FKP connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism;
using Prism.Commands;
using Prism.Ioc;
using Prism.Navigation;
using Syncfusion.DataSource.Extensions;
using UMappe.Services.BadgeService;
using UMappe.Services.DialogService;
using UMappe.Services.EbicsTransaction;
using UMappe.Services.FKP;
using UMappe.Services.FKP.Models;
using Xamarin.Forms;
using UMappe.Configuration;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Models;
using UMappe.Navigation;
using UMappe.Persistence.ContextMgmt;
using UMappe.Services.Localization;
using UMappe.Services.Manager;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using UMappe.Services.Security.Authentication;
using UMappe.Services.Security.SecureVaultStorage;
using DialogParameters = Prism.Services.Dialogs.DialogParameters;

namespace UMappe.ViewModels.Orders
{
    public partial class OrdersPageViewModel : BaseViewModel
    {
        #region private fields

        private readonly IBankOrdersManager _bankOrdersManager;
        private readonly IDialogService _dialogService;
        private readonly ICredentialService _credentialService;
        private readonly ILanguageUpdater _languageUpdater;
        private readonly IAccountProvider _accountProvider;
        private readonly IUMappeSecureStorage _secureStorage;
        private readonly IPersistenceContextBase _ctx;
        private readonly IConfigManager _configManager;
        private readonly IEbicsTransactionManager _ebicsTransactionManager;
        private readonly IAuthenticator _authenticator;
        private readonly IFKPConnectionManager _fkpConnectionManager;
        
        /// <summary>
        /// Marking of the current selection that decides which signing path IsSigned takes. It is
        /// empty when the first selected order carries none of the three recognised markings, and
        /// null after a refresh or deselect-all.
        /// </summary>
        private string _signingControlMode;
        private bool _isRefreshing;
        private bool _isOriginSelectable;
        private bool _showFilterOptions;
        private ImageSource _filterIcon;
        private bool? _isSigned;
        /// <summary>
        /// Unfiltered result of the last fetch. FilterOrders derives Orders from it, so changing
        /// the marking filter needs no new fetch.
        /// </summary>
        private ObservableCollection<BankOrderEntity> _allOrders;
        private ObservableCollection<string> _orderOriginItems;
        /// <summary>
        /// Static, so the displayed list outlives this instance and is shared by every instance of
        /// this view model.
        /// </summary>
        private static ObservableCollection<BankOrderEntity> _orders;
        /// <summary>
        /// Snapshot of SelectedOrders taken on each user selection change; a Reset re-adds its
        /// items. Null forces the next ApplySigningControlModeOfSelection to rebuild Orders even if
        /// the mode is unchanged, which is why the filter setter and refresh null it first.
        /// </summary>
        private List<object> _selectedOrdersBeforeCollectionChanged;
        private ICommand _refreshCommand;
        private ICommand _showDetailsCommand;
        private ICommand _toggleShowFilterOptionsCommand;
        private ICommand _toggleSelectAllCommand;
        /// <summary>
        /// Callback invoked from OnCollectionChanged when an Add only re-adds items already in the
        /// snapshot; it must be assigned before such an Add happens.
        /// </summary>
        public Action ScrollToLastSelectedItem;
        /// <summary>
        /// Readonly, so the CollectionChanged handler attached in the constructor always observes
        /// this same collection.
        /// </summary>
        private readonly ObservableCollection<object> _selectedOrders = new ObservableCollection<object>();

        #endregion

        #region public properties

        /// <summary>
        /// Static and seeded from the stored setting at type initialisation, so the marked-only
        /// filter carries over to new instances; the property setter writes changes back to the
        /// setting.
        /// </summary>
        private static bool _filterMarkedOrders = Settings.FKPShowOnlyMarked;
        /// <summary>
        /// Static index into Origins: 0 selects FKP orders and any other value selects EBICS (see
        /// FilterOrders and the fetch in OnRefreshExecuted).
        /// </summary>
        private static int _selectedOrigin = 0;

        /// <summary>
        /// True when either the authentication password or the key password credential is stored.
        /// When false, refresh and key confirmation first show the password dialog.
        /// </summary>
        private bool ReloginRequired { 
            get => _credentialService.DoCredentialExist(Keys.AuthenticationPasswordKey) ||
                   _credentialService.DoCredentialExist(Keys.KeyPasswordKey);
        }

        /// <summary>
        /// Runs the refresh on a thread-pool task; the setters it touches marshal their
        /// notifications to the main thread.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ??= new Command(
            () => Task.Run(OnRefreshExecuted),
            CanExecuteRefresh);

        /// <summary>
        /// Refresh is allowed only while no refresh is running and at least one fully initialised
        /// account exists.
        /// </summary>
        private bool CanExecuteRefresh()
        {
            return IsRefreshing == false && FullInitializedAccountsAvailable;
        }

        public ICommand ShowDetailsCommand => _showDetailsCommand ??= new Command(OnShowDetails);

        public ICommand ToggleShowFilterOptionsCommand =>
            _toggleShowFilterOptionsCommand ??= new DelegateCommand(ToggleShowFilterOptions);

        public ICommand ToggleSelectAllCommand => _toggleSelectAllCommand ??= new Command(
            () => Task.Run(OnToggleSelectAllExecuted));

        public string SigningControlMode
        {
            get => _signingControlMode;
            set
            {
                if (value == _signingControlMode) return;
                _signingControlMode = value;
                Device.BeginInvokeOnMainThread(() => { RaisePropertyChanged(nameof(SigningControlMode)); });
            }
        }
        
        /// <summary>
        /// Compares counts only. An empty list with an empty selection counts as all selected,
        /// while a null Orders with an empty selection compares null with 0 and yields false.
        /// </summary>
        public bool AllOrdersSelected => Orders?.Count == SelectedOrders?.Count;

        /// <summary>
        /// When everything is selected, the icon offers to deselect; otherwise it offers to select
        /// all. iOS and the other platforms use different asset names.
        /// </summary>
        public ImageSource SelectAllIcon =>
            Device.RuntimePlatform == Device.iOS
                ? AllOrdersSelected
                    ? ImageSource.FromFile("CheckboxCancelIcon.svg")
                    : ImageSource.FromFile("CheckboxConfirmIcon.svg")
                : AllOrdersSelected
                    ? ImageSource.FromFile("ic_cancel_checkbox.svg")
                    : ImageSource.FromFile("ic_check_checkbox.svg");

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                if (value == _isRefreshing) return;
                _isRefreshing = value;
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged("IsRefreshing");
                });
                
            }
        }
        
        public bool ShowFilterOptions
        {
            get => _showFilterOptions;
            set
            {
                if (value == _showFilterOptions) return;
                _showFilterOptions = value;
                // The icon is switched before the notification so the arrow matches the new open
                // or closed state.
                this.ToggleFilterIcon();
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(ShowFilterOptions));
                });
            }
        }
        
        public ImageSource FilterIcon
        {
            get => _filterIcon;
            set
            {
                _filterIcon = value;
                Device.BeginInvokeOnMainThread(() => { RaisePropertyChanged(nameof(FilterIcon)); });
            }
        }
        
        public bool FilterMarkedOrders
        {
            get => _filterMarkedOrders;
            set
            {
                if (value == _filterMarkedOrders) return;
                _filterMarkedOrders = value;
                Device.BeginInvokeOnMainThread(() => { RaisePropertyChanged(nameof(FilterMarkedOrders)); });
                // Nulling the snapshot forces ApplySigningControlModeOfSelection to rebuild Orders
                // with the new filter value, even though the signing mode itself did not change.
                _selectedOrdersBeforeCollectionChanged = null;
                ApplySigningControlModeOfSelection();
                // The mode is cleared after the rebuild because the selection is dropped on the
                // next line.
                this.SigningControlMode = null;
                Device.BeginInvokeOnMainThread(UnselectAllOrders);
                
                // Persisted so the static initialiser starts from this value the next time the
                // type is initialised.
                Settings.FKPShowOnlyMarked = value;
            }
        }

        public int SelectedOrigin
        {
            get => _selectedOrigin;
            set
            {
                if (value == _selectedOrigin)
                {
                    return;
                }

                _selectedOrigin = value;

                Device.BeginInvokeOnMainThread(() => { RaisePropertyChanged(nameof(SelectedOrigin)); });
                
                // A different origin needs a new fetch, because FetchBankOrders is told whether
                // FKP is selected. The constructor assigns the field directly, so no refresh is
                // triggered there.
                Task.Run(OnRefreshExecuted);
            }
        }

        public bool IsOriginSelectable
        {
            get => _isOriginSelectable;
            private set
            {
                if (value == _isOriginSelectable) return;
                _isOriginSelectable = value;
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged("IsOriginSelectable");
                });
            }
        }

        public ObservableCollection<string> Origins
        {
            get => _orderOriginItems;
            private set
            {
                _orderOriginItems = value;
                Device.BeginInvokeOnMainThread(OnOriginsPropertyChanged);
            }
        }

        public ObservableCollection<BankOrderEntity> Orders
        {
            get => _orders;
            private set
            {
                _orders = value;
                // Orders and OrdersAvailable are notified together on the main thread because this
                // setter is called from background tasks.
                Device.BeginInvokeOnMainThread(OnOrdersPropertyChanged); 
            }
        }
        
        private bool FullInitializedAccountsAvailable => _accountProvider.FullInitializedAccountsAvailable();

        public bool OrdersAvailable => _orders is not null && _orders.Count > 0;

        public ObservableCollection<object> SelectedOrders => _selectedOrders;

        public bool SelectedOrdersAvailable =>
            SelectedOrders is not null && SelectedOrders.Any();
        
        public bool? IsSigned
        {
            get => _isSigned;
            set
            {
                // Equal values are ignored, so both signing methods reset the property to null in
                // their finally blocks; otherwise a second tap with the same answer would not
                // start signing.
                if (_isSigned == value) return;
                _isSigned = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged("IsSigned"));

                // Null only resets the state and starts nothing.
                if (!value.HasValue) return;

                Task.Run(async () =>
                {
                    // With the warning marking, the answer chooses the path: false signs as an EU
                    // order and true as a UT order. The UT markings are compared upper-cased and
                    // the EU marking as written, matching ApplySigningControlModeOfSelection.
                    if (SigningControlMode?.ToUpper() == Markings.UTPaymentWithWarning)
                    {
                        if (!value.Value)
                            await SignEUOrdersAsync();
                        else
                            await SignUTOrdersAsync();
                    }
                    else if (SigningControlMode?.ToUpper() == Markings.UTPayment)
                    {
                        await SignUTOrdersAsync();
                    }
                    else if (SigningControlMode == Markings.EUPayment)
                    {
                        await SignEUOrdersAsync();
                    }
                });
            }
        }

        #endregion

        #region constructor

        public OrdersPageViewModel(
            INavigationService navigationService,
            ILanguageUpdater languageUpdater,
            IBankOrdersManager bankOrdersManager,
            IDialogService dialogService,
            ICredentialService credentialService,
            IAccountProvider accountProvider,
            IUMappeSecureStorage secureStorage,
            IPersistenceContextBase persistenceContext,
            IConfigManager configManager,
            IEbicsTransactionManager ebicsTransactionManager,
            IAuthenticator authenticator,
            IFKPConnectionManager fkpConnectionManager) : base(navigationService, languageUpdater)
        {
            _bankOrdersManager = bankOrdersManager;
            _dialogService = dialogService;
            _credentialService = credentialService;
            _languageUpdater = languageUpdater;
            _accountProvider = accountProvider;
            _secureStorage = secureStorage;
            _ctx = persistenceContext;
            _configManager = configManager;
            _ebicsTransactionManager = ebicsTransactionManager;
            _authenticator = authenticator;
            _fkpConnectionManager = fkpConnectionManager;
            
            _selectedOrders.CollectionChanged += OnCollectionChanged;
            
            // Choosing an origin is offered only if some account comes from FKP; a null account
            // list counts as none.
            IsOriginSelectable = _accountProvider.GetAllAccounts()?.Exists(x => x.Origin == Origin.FKP) == true;

            // Without an FKP account, the origin is fixed to EBICS (1). Otherwise, a launch from a
            // notification turns on the marked-only filter and picks that notification's origin.
            // The static fields are set directly, so no setter starts a refresh or clears the
            // selection.
            switch (!IsOriginSelectable)
            {
                case true:
                    _selectedOrigin = 1;
                    break;
                default:
                {
                    if (!string.IsNullOrEmpty(StartParams.OrdersPageViewModelSelectedOriginByNotification)) 
                    {
                        _filterMarkedOrders = true;
                        var origin = StartParams.OrdersPageViewModelSelectedOriginByNotification;
                        if (Equals(origin, Notifications.BankInterface.Fkp))
                            _selectedOrigin = 0;
                        else if (Equals(origin, Notifications.BankInterface.Ebics))
                            _selectedOrigin = 1;
                    }
                    break;
                }
            }
            
            // Cleared so that the notification origin is applied only by the first instance
            // created after it was set.
            StartParams.OrdersPageViewModelSelectedOriginByNotification = null;
            
            // Sets the initial collapsed-arrow icon, since ShowFilterOptions starts false and its
            // setter returns early on an unchanged value.
            this.ToggleFilterIcon();
        }

        #endregion

        #region public lifecycle methods

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Read before the task starts so the background work sees the value at navigation
            // time, even though OnAppearing resets the setting to false.
            bool firstVisitSinceSleep = Settings.FirstVisitSinceSleep;
            Task.Run(async () =>
            {
                if (firstVisitSinceSleep)
                {
                    // The bank-key confirmation flow runs only on the first visit after sleep. It
                    // swallows its own exceptions, so the steps below still run.
                    await ConfirmBankKeysAsync();
                }

                // Accounts flagged for new bank keys are listed as PartnerId / UserId, one per
                // line, under a localised heading.
                var accountsWithNewBankKeys = _accountProvider.GetAllAccounts()
                    .Where(x => x.NeedsNewBankKeysConfirmation).ToList();
                if (accountsWithNewBankKeys != null && accountsWithNewBankKeys.Count > 0)
                {
                    var message = _languageUpdater["NewBankKeysAvailable"] + Environment.NewLine + Environment.NewLine;
                    foreach (var account in accountsWithNewBankKeys)
                    {
                        message = message + account.Context.PartnerId + " / " + account.Context.UserId + Environment.NewLine;
                    }
                    await _dialogService.DisplayAlertAsync(_languageUpdater["Information"], message, _languageUpdater["Ok"]);
                }

                // A navigation parameter named Refresh set to true forces a fetch. The value is
                // cast to bool, so it must be stored as a bool.
                if (parameters.ContainsKey("Refresh") && (bool)parameters["Refresh"])
                {
                    await OnRefreshExecuted();
                }
            });
        }

        public void OnAppearing()
        {
            // Rebuilt on every appearance so the localised origin names follow the current
            // language; their order matches SelectedOrigin (0 FKP, 1 EBICS).
            Origins = new ObservableCollection<string> { _languageUpdater["Fkp"], _languageUpdater["Ebics"] };
            
            if (!FullInitializedAccountsAvailable)
            {
                // Without a fully initialised account there is nothing to show, so the list is
                // cleared.
                Orders = null;
            }

            if (Settings.FirstVisitSinceSleep && Settings.EnableRefreshOnAppStart)
            {
                Task.Run(OnRefreshExecuted);
            }

            // Picks up a change made to the marked-only setting elsewhere. The setter also clears
            // the selection and rebuilds Orders, and the flag is reset so this happens once per
            // change.
            if (Settings.FKPShowOnlyMarkedChanged)
            {
                FilterMarkedOrders = Settings.FKPShowOnlyMarked;
                Settings.FKPShowOnlyMarkedChanged = false;
            }

            // Reset last, after both checks above have read it.
            Settings.FirstVisitSinceSleep = false;
        }
        
        #endregion
        
        #region private methods
        
        /// <summary>
        /// Shows a down arrow while the filter options are hidden and an up arrow while they are
        /// shown; asset names differ on iOS.
        /// </summary>
        private void ToggleFilterIcon()
        {
            if (ShowFilterOptions == false)
            {
                FilterIcon = Device.RuntimePlatform == Device.iOS
                    ? ImageSource.FromFile("RoundDownIcon.svg")
                    : ImageSource.FromFile("ic_arrow_down.svg");
            }
            else
            {
                FilterIcon = Device.RuntimePlatform == Device.iOS
                    ? ImageSource.FromFile("RoundUpIcon.svg")
                    : ImageSource.FromFile("ic_arrow_up.svg");
            }
        }

        private async Task ConfirmBankKeysAsync()
        {
            // Only FKP accounts whose bank keys the user has not yet confirmed are handled. With
            // none, the method returns before even logging in to FKP.
            var unconfirmedAccounts = _accountProvider.GetAllAccounts()
                .Where(x => x.Origin == Origin.FKP && !x.BankKeysConfirmedByUser).ToList();
            if (unconfirmedAccounts == null || unconfirmedAccounts.Count == 0)
                return;

            try
            {
                // All three stored FKP values are needed for the login. If any is missing or the
                // login fails, the method ends without asking the user anything.
                var userId = _secureStorage.LoadFKPUserID();
                var password = _secureStorage.LoadFKPPassword();
                var bankCode = _secureStorage.LoadFKPBankcode();
                if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(bankCode))
                    return;

                var loginParameters = new FKPLoginParameters { BLZ = bankCode, UserId = userId, Password = password };
                var loginResult = await _fkpConnectionManager.LoginAsync(loginParameters);
                if (loginResult == null || !loginResult.Success)
                    return;

                // Collects delivery errors. It is not reset per account, so the message for a
                // later failed account also includes text from earlier failures.
                var errors = string.Empty;
                foreach (var account in unconfirmedAccounts)
                {
                    var question = _languageUpdater["ConfirmBankKeysQuestionStart"] + account.Context.PartnerId + " / " +
                                   account.Context.UserId + _languageUpdater["ConfirmBankKeysQuestionEnd"];
                    var confirmNow = await _dialogService.DisplayAlertAsync(_languageUpdater["BankKeys"], question,
                        _languageUpdater["Yes"], _languageUpdater["No"]);
                    // Answering No skips this account; it stays unconfirmed and is offered again
                    // on the next first visit after sleep.
                    if (!confirmNow)
                        continue;

                    // If no password credential is stored, the password dialog must be accepted.
                    // Any other result shows an error and returns from the whole method, leaving
                    // the remaining accounts unhandled.
                    var credentialsAvailable = ReloginRequired;
                    if (!credentialsAvailable)
                    {
                        var passwordResult = await _dialogService.ShowDialog("AuthPasswordDialog");
                        if (passwordResult != DialogResult.ACCEPTED)
                        {
                            await _dialogService.DisplayAlertAsync(_languageUpdater["Error"], _languageUpdater["WrongPassword"], _languageUpdater["Ok"]);
                            return;
                        }
                        credentialsAvailable = ReloginRequired;
                    }

                    if (!credentialsAvailable)
                        continue;

                    // The stored authentication password is preferred and the session one is the
                    // fallback; with neither, or if authentication fails, the account is skipped.
                    var authenticationPassword = _credentialService.AuthenticationPassword;
                    if (string.IsNullOrEmpty(authenticationPassword))
                    {
                        authenticationPassword = _credentialService.SessionAuthenticationPassword;
                    }
                    if (string.IsNullOrEmpty(authenticationPassword))
                        continue;

                    // Authentication yields the derived key needed to load the account together
                    // with its stored keys.
                    if (!_authenticator.Authenticate(authenticationPassword, KeyType.AuthenticationPasswordKey, out var derivedKey))
                        continue;

                    var accountWithKeys = _accountProvider.GetAllAccounts(derivedKey).Find(x => x.Id == account.Id);
                    // Failure text from the EBICS manager is shown as is, unless it contains an
                    // [EBICS_ tag, in which case a localised generic message replaces it.
                    var keysFetched = await _ebicsTransactionManager.FetchPublicBankKeys(accountWithKeys, authenticationPassword);
                    if (!keysFetched)
                    {
                        var errorMessage = _ebicsTransactionManager.LastError;
                        if (_ebicsTransactionManager.LastError.Contains("[EBICS_"))
                        {
                            errorMessage = _languageUpdater["EbicsError"];
                        }
                        await _dialogService.DisplayAlertAsync(_languageUpdater["Error"], errorMessage, _languageUpdater["Ok"]);
                        continue;
                    }

                    // The account is read again without user keys to pick up the public bank keys
                    // the fetch has just stored; if either key is missing, the account is skipped.
                    var accountWithBankKeys = _accountProvider.GetAllAccountsWithNoUserKeys().Find(x => x.Id == accountWithKeys.Id);
                    var authenticationKey = accountWithBankKeys.GetKey(KeyType.PublicBankAuthenticationKey);
                    var encryptionKey = accountWithBankKeys.GetKey(KeyType.PublicBankEncryptionKey);
                    if (authenticationKey == null || encryptionKey == null)
                        continue;

                    // Each displayed hash is SHA-256 over the public key parameters, written as
                    // uppercase hex with BitConverter's dashes removed; for example, 0A-1B becomes
                    // 0A1B.
                    var authenticationHash = KeyConverter.GenerateSHA256Hash(
                        KeyConverter.GetPublicKeyParametersFromPublicKey(authenticationKey.Data));
                    var authenticationHashText = BitConverter.ToString(authenticationHash).Replace("-", "");
                    var encryptionHash = KeyConverter.GenerateSHA256Hash(
                        KeyConverter.GetPublicKeyParametersFromPublicKey(encryptionKey.Data));
                    var encryptionHashText = BitConverter.ToString(encryptionHash).Replace("-", "");

                    // The localised template holds placeholders for the version and hash of both
                    // keys, which are filled by plain text replacement.
                    var hashMessage = _languageUpdater["BankKeysHashes"];
                    hashMessage = hashMessage.Replace("{AuthenticationKeyVersion}", authenticationKey.Version);
                    hashMessage = hashMessage.Replace("{EncryptionKeyVersion}", encryptionKey.Version);
                    hashMessage = hashMessage.Replace("{AuthenticationKeyHash}", authenticationHashText);
                    hashMessage = hashMessage.Replace("{EncryptionKeyHash}", encryptionHashText);

                    var keysConfirmed = await _dialogService.DisplayAlertAsync(_languageUpdater["BankKeys"], hashMessage,
                        _languageUpdater["Confirm"], _languageUpdater["Reject"]);
                    // Rejecting clears both bank keys and the confirmed flag, so the account is
                    // offered again later.
                    if (!keysConfirmed)
                    {
                        accountWithKeys.BankKeysConfirmedByUser = false;
                        accountWithKeys.SetKey(KeyType.PublicBankAuthenticationKey, null);
                        accountWithKeys.SetKey(KeyType.PublicBankEncryptionKey, null);
                        _accountProvider.Save(accountWithKeys);
                        await _dialogService.DisplayAlertAsync(_languageUpdater["BankKeys"], _languageUpdater["BankKeysRejected"], _languageUpdater["Ok"]);
                        continue;
                    }

                    // The delivery parameters combine the FKP login bank code with the account's
                    // own data; only the first of the account's bank codes is sent.
                    var keyParameters = await _fkpConnectionManager.CreateBaseParametersWithDefaultValuesAsync<FKPSchluesselEinliefernBankParameters>();
                    keyParameters.LoginBLZ = bankCode;
                    keyParameters.KundenId = accountWithKeys.Context.PartnerId;
                    keyParameters.TeilnehmerId = accountWithKeys.Context.UserId;
                    keyParameters.BLZ = accountWithKeys.BankCodes[0];
                    keyParameters.BIC = accountWithKeys.BIC;
                    keyParameters.Status = "1";
                    keyParameters.KartenSerienNummer = "0";
                    keyParameters.PublicBankAuthenticationKey = authenticationKey;
                    keyParameters.PublicBankEncryptionKey = encryptionKey;

                    var keysDelivered = false;
                    // Delivery errors are caught here so that one failing account does not stop
                    // the loop. For an FKPException, its text and every value of its Data
                    // dictionary are collected.
                    try
                    {
                        var deliveryResult = await _fkpConnectionManager.SchluesselEinliefernBankAsync(keyParameters);
                        if (deliveryResult.IsSuccess)
                        {
                            keysDelivered = true;
                        }
                    }
                    catch (FKPException fkpException)
                    {
                        errors = errors + fkpException + "\n";
                        foreach (DictionaryEntry entry in fkpException.Data)
                        {
                            errors = errors + entry.Value?.ToString() + "\n";
                        }
                    }
                    catch (Exception exception)
                    {
                        errors = errors + exception.Message + "\n";
                    }

                    // Only a successful delivery marks the keys as confirmed and keeps them;
                    // otherwise they are cleared, as on rejection.
                    if (keysDelivered)
                    {
                        accountWithKeys.BankKeysConfirmedByUser = true;
                        accountWithKeys.SetKey(KeyType.PublicBankAuthenticationKey, authenticationKey);
                        accountWithKeys.SetKey(KeyType.PublicBankEncryptionKey, encryptionKey);
                        _accountProvider.Save(accountWithKeys);
                    }
                    else
                    {
                        accountWithKeys.BankKeysConfirmedByUser = false;
                        accountWithKeys.SetKey(KeyType.PublicBankAuthenticationKey, null);
                        accountWithKeys.SetKey(KeyType.PublicBankEncryptionKey, null);
                        _accountProvider.Save(accountWithKeys);

                        // Alerts appear only if errors holds text, so an unsuccessful result with
                        // no exception so far clears the keys without a message. Details are shown
                        // before the generic notice only when enabled in settings.
                        if (!string.IsNullOrEmpty(errors))
                        {
                            if (Settings.ShowErrorDetails)
                            {
                                await _dialogService.DisplayAlertAsync(string.Empty, errors, _languageUpdater["Ok"]);
                            }
                            await _dialogService.DisplayAlertAsync(_languageUpdater["Error"], _languageUpdater["BankKeysDeliveryFailed"], _languageUpdater["Ok"]);
                        }
                    }
                }
            }
            catch (FKPException)
            {
            }
            catch (Exception)
            {
            }
        }

        private async Task OnRefreshExecuted()
        {
            // Set before the try so the finally always resets it, including after the early
            // returns for a rejected or cancelled password.
            IsRefreshing = true;
            try
            {
                // Clearing the snapshot before dropping the selection makes the resulting Reset
                // re-add nothing, and forces ApplySigningControlModeOfSelection below to rebuild
                // Orders from the new fetch.
                _selectedOrdersBeforeCollectionChanged = null;
                SigningControlMode = null;
                Device.BeginInvokeOnMainThread(UnselectAllOrders);

                // Without a stored credential, the password dialog is shown first. NOT_ACCEPTED
                // shows an error and CANCELED ends quietly; any other result continues with the
                // fetch.
                if (!ReloginRequired)
                {
                    var dialogResult = await _dialogService.ShowDialog("AuthPasswordDialog");
                    if (dialogResult == DialogResult.NOT_ACCEPTED)
                    {
                        await _dialogService.DisplayAlertAsync(_languageUpdater["Error"], _languageUpdater["WrongPassword"], _languageUpdater["Cancel"]);
                        return;
                    }
                    if (dialogResult == DialogResult.CANCELED)
                    {
                        return;
                    }
                }

                // The second argument is true only when origin 0 (FKP) is selected.
                var newOrders = await _bankOrdersManager.FetchBankOrders(false, SelectedOrigin == 0);
                _allOrders = newOrders?.ToObservableCollection();
                ApplySigningControlModeOfSelection();

                // EBICS errors are reported after the list has been updated. An error with an
                // [EBICS_ tag names the user of the newest fetched order by originator timestamp,
                // falling back to the first selected order or the localised All text.
                var lastError = _ebicsTransactionManager.LastError;
                if (!string.IsNullOrEmpty(lastError))
                {
                    var header = _languageUpdater["Error"];
                    var errorMessage = string.Format(_languageUpdater["fetchFileError"], lastError);
                    
                    if (lastError.Contains("[EBICS_"))
                    {
                        var order = (BankOrderEntity)SelectedOrders?.FirstOrDefault();
                        var sortedOrders = newOrders?.ToList().OrderByDescending(o => o.OriginatorInfo.Timestamp).ToObservableCollection();
                        order = sortedOrders != null ? sortedOrders.FirstOrDefault() : order;
                        var orderUserId = order is null
                            ? _languageUpdater["All"]
                            : _accountProvider.GetAccountById(order.FkAccountEntity)?.Context?.UserId;
                        orderUserId = string.IsNullOrEmpty(orderUserId) ? _languageUpdater["All"] : orderUserId;
                        header = _languageUpdater["Error"];
                        errorMessage = string.Format(_languageUpdater["EbicsError"], orderUserId);
                    }

                    // The alert is skipped while the app is not in the foreground.
                    if (_configManager.IsInForeground)
                    {
                        await _dialogService.DisplayAlertAsync(header, errorMessage, _languageUpdater["Cancel"]);
                    }
                }
                    
                // On iOS, a refresh clears the app icon badge; the badge service is resolved from
                // the container at this point.
                if (_configManager.IOSDevice)
                {
                    var badgeService = PrismApplicationBase.Current.Container.Resolve<IBadgeService>();
                    badgeService.ClearBadge();
                }

                // FKP errors are reported separately: details first when enabled in settings, then
                // a generic localised message.
                if (!string.IsNullOrEmpty(_bankOrdersManager.LastFKPErrors))
                {
                    if (Settings.ShowErrorDetails)
                    {
                        await _dialogService.DisplayAlertAsync(_languageUpdater["Error"], _bankOrdersManager.LastFKPErrors, _languageUpdater["Cancel"]);
                    }
                    await _dialogService.DisplayAlertAsync(_languageUpdater["Error"], _languageUpdater["FKPError"], _languageUpdater["Cancel"]);
                }
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        private void ToggleShowFilterOptions()
        {
            ShowFilterOptions = !ShowFilterOptions;
        }
        
        private async Task OnToggleSelectAllExecuted()
        {
            // Selection edits go to the main thread because the command runs on a thread-pool
            // task.
            await Device.InvokeOnMainThreadAsync(ToggleSelectAllOrders);
        }

        private void ToggleSelectAllOrders()
        {
            if (AllOrdersSelected)
            {
                // Clearing the snapshot before Clear makes the resulting Reset restore nothing, so
                // the selection stays empty.
                _selectedOrdersBeforeCollectionChanged?.Clear();
                SelectedOrders.Clear();
                SigningControlMode = null;
            }
            else
            {
                // SelectOrder skips orders that are already selected. Each Add raises
                // CollectionChanged, which snapshots the selection and re-evaluates the signing
                // mode.
                Orders?.ForEach(SelectOrder);
            }
            
            // Raised directly because this method already runs on the main thread.
            RaisePropertyChanged(nameof(SelectAllIcon));
            RaisePropertyChanged("AllOrdersSelected");
        }

        private void ApplySigningControlModeOfSelection()
        {
            // The first selected order decides the mode. Its marking is taken if it is one of the
            // UT markings (compared upper-cased) or the EU marking (compared exactly); otherwise
            // the mode is empty. An unmarked first order, for example, gives an empty string.
            var selectedOrder = SelectedOrders.FirstOrDefault() as BankOrderEntity;

            var newSigningControlMode = selectedOrder != null && !string.IsNullOrEmpty(selectedOrder.Markiert) &&
                                        (selectedOrder.Markiert.ToUpper() == Markings.UTPayment ||
                                         selectedOrder.Markiert.ToUpper() == Markings.UTPaymentWithWarning ||
                                         selectedOrder.Markiert == Markings.EUPayment)
                ? selectedOrder.Markiert
                : string.Empty;

            // An unchanged mode with an existing snapshot means the list already fits, so Orders
            // is not rebuilt; a null snapshot forces the rebuild.
            if (SigningControlMode == newSigningControlMode && this._selectedOrdersBeforeCollectionChanged is not null)
            {
                return;
            }

            SigningControlMode = newSigningControlMode;
            // Orders is rebuilt from the unfiltered fetch using the new mode and the marked-only
            // flag.
            Orders = FilterOrders(_allOrders, newSigningControlMode, FilterMarkedOrders);
        }

        /// <summary>
        /// Returns a new list holding the orders of the selected interface, narrowed by marking;
        /// null or empty input yields an empty list.
        /// </summary>
        private ObservableCollection<BankOrderEntity> FilterOrders(IEnumerable<BankOrderEntity> allOrders, string markingUT, bool filterMarkedOrders)
        {
            ObservableCollection<BankOrderEntity> newOrders = new ObservableCollection<BankOrderEntity>();
            if (allOrders is null || !allOrders.Any())
            {
                return newOrders;
            }

            // Origin 0 maps to FKP and every other index to EBICS.
            var bankInterface = SelectedOrigin != 0 ? BankInterface.Ebics : BankInterface.Fkp;
            
            var orders = allOrders.Where(x => x.InterfaceOrigin == bankInterface).ToObservableCollection();
            
            // With the marked-only filter and a mode set, only orders with exactly that marking
            // stay. Without a mode, orders with either UT marking (case-insensitive) stay, and
            // orders with the EU marking are dropped.
            if (filterMarkedOrders)
            {
                foreach (var order in orders)
                {
                    if (!string.IsNullOrEmpty(markingUT))
                    {
                        if (order.Markiert == markingUT)
                            newOrders.Add(order);
                    }
                    else if (!string.IsNullOrEmpty(order.Markiert) &&
                             (order.Markiert.ToUpper() == Markings.UTPayment || 
                              order.Markiert.ToUpper() == Markings.UTPaymentWithWarning))
                    {
                        newOrders.Add(order);
                    }
                }
            }
            else if (string.IsNullOrEmpty(markingUT))
            {
                // Without the marked-only filter and without a mode, every order of the interface
                // is returned.
                newOrders = orders;
            }
            else
            {
                // Without the marked-only filter but with a mode, only orders whose marking equals
                // the mode stay.
                foreach (var order in orders)
                {
                    if (markingUT == order.Markiert)
                        newOrders.Add(order);
                }
            }

            return newOrders;
        }

        private async Task SignUTOrdersAsync()
        {
            try
            {
                // Signing is blocked only when both conditions hold: the license is missing or its
                // Type is not 2, 3 or 5, and the trial start lies more than TrialLicenseDays
                // before today. With 30 days, a start 31 days ago blocks, while a start 30 days
                // ago does not.
                var license = Settings.License;
                if ((license == null || license.Type < 2 || license.Type == 4 || license.Type > 5) &&
                    Settings.TrialLicenseStartDate < DateTime.Today - TimeSpan.FromDays(_configManager.TrialLicenseDays))
                {
                    await _dialogService.DisplayAlertAsync(_languageUpdater["TrialExpiredTitle"], _languageUpdater["TrialExpired"], _languageUpdater["Ok"]);
                    return;
                }

                // The signer shown in the dialog is the user of the only selected order; with
                // several orders, none, or no user id found, the localised All text is used.
                var userId = _languageUpdater["All"];
                if (SelectedOrders?.Count == 1)
                {
                    var order = (BankOrderEntity)SelectedOrders?.FirstOrDefault();
                    userId = order is null
                        ? _languageUpdater["All"]
                        : _accountProvider.GetAccountById(order.FkAccountEntity)?.Context?.UserId;
                    userId = string.IsNullOrEmpty(userId) ? _languageUpdater["All"] : userId;
                }

                // IS_SIGNING_ORDER is true here and false in SignEUOrdersAsync; it is the only
                // dialog parameter that differs between the two paths.
                var orders = SelectedOrders?.Cast<BankOrderEntity>().ToList();
                var parameters = new DialogParameters();
                parameters.Add(UmappeDialogParameterNames.SIGNATURE_HOLDER_ID, userId);
                parameters.Add("Message", null);
                parameters.Add("Orders", orders);
                parameters.Add(UmappeDialogParameterNames.IS_SIGNING_ORDER, true);
                parameters.Add("IsRejection", false);
                var result = await _dialogService.ShowDialog(UmappeDialogNames.KEY_PAGE, parameters);

                // An accepted dialog refreshes the list.
                if (result == DialogResult.ACCEPTED)
                {
                    await OnRefreshExecuted();
                }
                else if (result == DialogResult.NOT_ACCEPTED)
                {
                    // The counter is only read here. At 4, the user is warned of the last attempt.
                    // At 5 or more, all settings, stored keys, FKP credentials and the data store
                    // are deleted, the session is logged out and the login page is opened.
                    if (Settings.FalseEUPasswordCounter == 4)
                    {
                        await _dialogService.DisplayAlertAsync(_languageUpdater["Warning"], _languageUpdater["LastPasswordAttempt"], _languageUpdater["Ok"]);
                    }
                    else if (Settings.FalseEUPasswordCounter >= 5)
                    {
                        Settings.Clear();
                        _secureStorage.DeleteAesKey(KeyType.AuthenticationPasswordKey);
                        _secureStorage.DeleteAesKey(KeyType.SignaturePasswordKey);
                        _secureStorage.DeleteFKPUserID();
                        _secureStorage.DeleteFKPPassword();
                        _ctx.DeleteDataStore();
                        _ctx.Logout();
                        await _dialogService.DisplayAlertAsync(_languageUpdater["Warning"], _languageUpdater["PasswordAttemptsExceeded"], _languageUpdater["Ok"]);
                        Device.BeginInvokeOnMainThread(NavigateToLoginPage);
                    }
                    else
                    {
                        await _dialogService.DisplayAlertAsync(_languageUpdater["Error"], _languageUpdater["WrongPassword"], _languageUpdater["Ok"]);
                    }
                }
            }
            finally
            {
                // Reset so the next IsSigned value starts signing again. The selection is then
                // cleared on the main thread, and unless a refresh has nulled the snapshot, the
                // Reset handler re-adds its items.
                IsSigned = null;
                await Device.InvokeOnMainThreadAsync(ClearSelection);
                await Device.InvokeOnMainThreadAsync(OnReloginRequiredChanged);
            }
        }

        /// <summary>
        /// Follows the same flow as SignUTOrdersAsync with IS_SIGNING_ORDER set to false; the trial
        /// check, the password counter rules and the final reset are identical.
        /// </summary>
        private async Task SignEUOrdersAsync()
        {
            try
            {
                var license = Settings.License;
                if ((license == null || license.Type < 2 || license.Type == 4 || license.Type > 5) &&
                    Settings.TrialLicenseStartDate < DateTime.Today - TimeSpan.FromDays(_configManager.TrialLicenseDays))
                {
                    await _dialogService.DisplayAlertAsync(_languageUpdater["TrialExpiredTitle"], _languageUpdater["TrialExpired"], _languageUpdater["Ok"]);
                    return;
                }

                var userId = _languageUpdater["All"];
                if (SelectedOrders?.Count == 1)
                {
                    var order = (BankOrderEntity)SelectedOrders?.FirstOrDefault();
                    userId = order is null
                        ? _languageUpdater["All"]
                        : _accountProvider.GetAccountById(order.FkAccountEntity)?.Context?.UserId;
                    userId = string.IsNullOrEmpty(userId) ? _languageUpdater["All"] : userId;
                }

                var orders = SelectedOrders?.Cast<BankOrderEntity>().ToList();
                var parameters = new DialogParameters();
                parameters.Add(UmappeDialogParameterNames.SIGNATURE_HOLDER_ID, userId);
                parameters.Add("Message", null);
                parameters.Add("Orders", orders);
                parameters.Add(UmappeDialogParameterNames.IS_SIGNING_ORDER, false);
                parameters.Add("IsRejection", false);
                var result = await _dialogService.ShowDialog(UmappeDialogNames.KEY_PAGE, parameters);

                if (result == DialogResult.ACCEPTED)
                {
                    await OnRefreshExecuted();
                }
                else if (result == DialogResult.NOT_ACCEPTED)
                {
                    if (Settings.FalseEUPasswordCounter == 4)
                    {
                        await _dialogService.DisplayAlertAsync(_languageUpdater["Warning"], _languageUpdater["LastPasswordAttempt"], _languageUpdater["Ok"]);
                    }
                    else if (Settings.FalseEUPasswordCounter >= 5)
                    {
                        Settings.Clear();
                        _secureStorage.DeleteAesKey(KeyType.AuthenticationPasswordKey);
                        _secureStorage.DeleteAesKey(KeyType.SignaturePasswordKey);
                        _secureStorage.DeleteFKPUserID();
                        _secureStorage.DeleteFKPPassword();
                        _ctx.DeleteDataStore();
                        _ctx.Logout();
                        await _dialogService.DisplayAlertAsync(_languageUpdater["Warning"], _languageUpdater["PasswordAttemptsExceeded"], _languageUpdater["Ok"]);
                        Device.BeginInvokeOnMainThread(NavigateToLoginPage);
                    }
                    else
                    {
                        await _dialogService.DisplayAlertAsync(_languageUpdater["Error"], _languageUpdater["WrongPassword"], _languageUpdater["Ok"]);
                    }
                }
            }
            finally
            {
                IsSigned = null;
                await Device.InvokeOnMainThreadAsync(ClearSelection);
                await Device.InvokeOnMainThreadAsync(OnReloginRequiredChanged);
            }
        }
        
        private void SelectOrder(BankOrderEntity bankOrder)
        {
            // Keeps the selection free of duplicates, so select-all can be applied to a partly
            // selected list.
            if (SelectedOrders.Contains(bankOrder))
                return;
            SelectedOrders.Add(bankOrder);
        }
        
        /// <summary>
        /// Called by the refresh and the filter setter after they null the snapshot, so the Reset
        /// it raises restores nothing.
        /// </summary>
        private void UnselectAllOrders()
        {
            // ReSharper disable once HeuristicUnreachableCode
            if (SelectedOrders is null) return;

            // ReSharper disable once HeuristicUnreachableCode
            SelectedOrders.Clear();
        }

        private void NavigateToLoginPage()
        {
            NavigationService.NavigateToLoginPage();
        }

        /// <summary>
        /// Used after signing; the Reset it raises restores whatever snapshot is still held.
        /// </summary>
        private void ClearSelection()
        {
            // ReSharper disable once HeuristicUnreachableCode
            if (SelectedOrders is null) return;

            // ReSharper disable once HeuristicUnreachableCode
            SelectedOrders.Clear();
        }
        
        private void OnReloginRequiredChanged()
        {
            // Raised after signing so bindings re-read ReloginRequired once the signing dialog has
            // closed.
            RaisePropertyChanged(nameof(ReloginRequired));
        }

        private void RestoreSelectionBeforeCollectionChanged()
        {
            // Re-adds the snapshot after a Reset. Each Add raises CollectionChanged again, and
            // because the items are in the snapshot, the handler takes the scroll branch instead
            // of taking a new snapshot.
            _selectedOrdersBeforeCollectionChanged?.ForEach(SelectedOrders.Add);
        }
        
        #endregion

        #region INotifyPropertyChanged

        private void OnOrdersPropertyChanged()
        {
            // OrdersAvailable depends on Orders, so both are notified together.
            RaisePropertyChanged(nameof(Orders));
            RaisePropertyChanged(nameof(OrdersAvailable));
        }

        private void OnOriginsPropertyChanged()
        {
            RaisePropertyChanged(nameof(Origins));
        }
        
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // A Reset (Clear) re-adds the saved snapshot on the main thread; callers that want an
            // empty selection clear or null the snapshot first.
            if (args.Action == NotifyCollectionChangedAction.Reset)
            {
                Device.BeginInvokeOnMainThread(RestoreSelectionBeforeCollectionChanged);
            }
            else if (args.Action != NotifyCollectionChangedAction.Add || args.NewItems == null ||
                     args.NewItems.Cast<object>().ToList().Any(item => !(_selectedOrdersBeforeCollectionChanged?.Contains(item) ?? false)))
            {
                // Any removal, or an Add bringing an item not in the snapshot, counts as a user
                // change: the selection is snapshotted, and the signing mode and list are
                // re-evaluated. With a null snapshot, every added item counts as new.
                _selectedOrdersBeforeCollectionChanged = SelectedOrders.ToList();
                Device.BeginInvokeOnMainThread(ApplySigningControlModeOfSelection);
            }
            else
            {
                // An Add made only of snapshot items is a restore, so the view is asked to scroll
                // back to the selection instead.
                ScrollToLastSelectedItem.Invoke();
            }
            
            // The derived selection properties are refreshed after every change, whichever branch
            // ran.
            Device.BeginInvokeOnMainThread(() => {
                RaisePropertyChanged("AllOrdersSelected");
                RaisePropertyChanged("SelectedOrders");
                RaisePropertyChanged("SelectedOrdersAvailable");
            });
        }
        
        #endregion
    }
}
