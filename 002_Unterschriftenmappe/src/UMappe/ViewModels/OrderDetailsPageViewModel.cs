/*
 * Backs the order details page: an order arrives as a navigation parameter, and its setter fills
 * the segmented control labels, the signers and the marked state, then resolves the account's
 * procedure on a background task. Choosing Details or Transactions switches the view, and picking
 * Transactions loads the order's transaction lines through the bank orders manager. Setting
 * IsSigned starts marking or signing through a key dialog, gated by a license check. The outcome
 * either returns to the orders page, warns the user, or wipes local credentials and data after too
 * many failed password attempts. Setters can run off the UI thread, so property change
 * notifications are posted to the main thread.
 */
using Prism.AppModel;
using Prism.Common;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using UMappe.Configuration;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Localization;
using UMappe.Models;
using UMappe.Navigation;
using UMappe.Persistence.ContextMgmt;
using UMappe.Services.DialogService;
using UMappe.Services.Localization;
using UMappe.Services.Manager;
using UMappe.Services.Provider;
using UMappe.Services.Security.SecureVaultStorage;
using Xamarin.Forms;
using DialogParameters = Prism.Services.Dialogs.DialogParameters;

namespace UMappe.ViewModels
{
    /// <summary>
    /// Most setters here can run from Task.Run work, so each raises PropertyChanged through
    /// Device.BeginInvokeOnMainThread for the bound views.
    /// </summary>
    public class OrderDetailsPageViewModel : BaseViewModel, IAutoInitialize
    {
        private readonly IBankOrdersManager _bankOrdersManager;
        private readonly ILanguageUpdater _languageUpdater;
        private readonly IDialogService _dialogService;
        private readonly IAccountProvider _accountProvider;
        private BankOrderInfo _orderDetails;
        private readonly IUMappeSecureStorage _secureStorage;
        private readonly IPersistenceContextBase _persistenceContext;
        private ICommand _tapGestureCommand;
        private readonly IConfigManager _configManager;
        private List<BankOrderInfo> _orderInfos;
        private List<string> _segmentedControlItems;
        private int _segmentedControlSelectedIndex;
        /// <summary>
        /// Null means no pending sign or mark choice; the flows below reset it to null once their
        /// dialog has closed.
        /// </summary>
        private bool? _isSigned;
        private bool isOrdersPageNameVisible;

        /// <summary>
        /// Signature for list refresh listeners; -1 row bounds and canReload false are its
        /// defaults.
        /// </summary>
        public delegate void RefreshListViewAction(int startRowIndex = -1, int endRowIndex = -1, bool canReload = false);

        private string _orderId;

        public string OrderID
        {
            get => _orderId;
            set
            {
                _orderId = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(OrderID)));
            }
        }

        public string Title
        {
            get => _languageUpdater[LocalizedStrings.Orders] + " " + OrderID;
        }

        private BankOrderEntity _order;

        /// <summary>
        /// Filled by Prism auto initialization from the navigation parameter named "order", and
        /// also set when a row is tapped. Also rebuilds the tab labels, signers, marked state and
        /// procedure origin; a null order stops after the marked state, because SetFkpOrigin
        /// dereferences Order.
        /// </summary>
        [AutoInitialize("order", true)]
        public BankOrderEntity Order
        {
            get => _order;
            set
            {
                _order = value;

                // The second label pluralizes by count: TotalOrders 1 gives "1 " plus the
                // Transaction text, 3 gives "3 " plus the Transactions text; with no order the
                // count formats as empty, leaving a leading space.
                SegmentedControlItems = new List<string>
                {
                    _languageUpdater[LocalizedStrings.Details],
                    string.Format("{0} {1}", Order?.TotalOrders, Order != null && Order.TotalOrders > 1 ? _languageUpdater[LocalizedStrings.Transactions] : _languageUpdater[LocalizedStrings.Transaction])
                };
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(Order)));

                Signers = _order?.Signers;

                // An order with no Markiert value, or no order at all, falls back to
                // "EiUe-Auftrag", which IsSigned treats as the state that allows both marking and
                // signing.
                Marked = _order?.Markiert ?? "EiUe-Auftrag";

                if (_order == null)
                {
                    return;
                }

                // Runs off the calling thread because it calls the account provider; results come
                // back through the notifying Origin, IsFkpOrigin and IsOrdersPageNameVisible
                // setters.
                _ = Task.Run(SetFkpOrigin);
            }
        }

        private string _marked;

        public string Marked
        {
            get => _marked;
            set
            {
                if (_marked == value)
                {
                    return;
                }

                _marked = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(Marked)));
            }
        }

        private List<SignerInfoEntity> _signers;

        public List<SignerInfoEntity> Signers
        {
            get => _signers;
            set
            {
                // A null list becomes an empty one so bindings never see null signers.
                _signers = value ?? new List<SignerInfoEntity>();
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(Signers)));
            }
        }

        private bool _isFkpOrigin;

        public bool IsFkpOrigin
        {
            get => _isFkpOrigin;
            set
            {
                if (_isFkpOrigin == value)
                {
                    return;
                }

                _isFkpOrigin = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(IsFkpOrigin)));
            }
        }

        private string _origin;

        public string Origin
        {
            get => _origin;
            set
            {
                if (_origin == value)
                {
                    return;
                }

                _origin = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(Origin)));
            }
        }

        /// <summary>
        /// User id of the account that owns the order, passed to the key dialog; falls back to the
        /// localized Anonymous text when there is no order, no account, no context or an empty id.
        /// </summary>
        private string SignatureHolderId
        {
            get
            {
                if (Order == null)
                {
                    return _languageUpdater[LocalizedStrings.Anonymous];
                }

                AccountEntity account = _accountProvider.GetAccountById(Order.FkAccountEntity);

                var userId = account?.Context?.UserId;
                return string.IsNullOrEmpty(userId) ? _languageUpdater[LocalizedStrings.Anonymous] : userId;
            }
        }

        /// <summary>
        /// Created lazily on first read; each tap replaces Order with the tapped item.
        /// </summary>
        public ICommand TapGestureCommand
        {
            get
            {
                if (_tapGestureCommand is null)
                {
                    _tapGestureCommand = new Command<object>(NavigateToOrderInformationPageAsync);
                }

                return _tapGestureCommand;
            }
        }

        public List<BankOrderInfo> OrderInfos
        {
            get => _orderInfos;
            set
            {
                _orderInfos = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(OrderInfos)));
            }
        }

        public List<string> SegmentedControlItems
        {
            get => _segmentedControlItems;
            set
            {
                _segmentedControlItems = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(SegmentedControlItems)));
            }
        }

        /// <summary>
        /// Index 0 shows details and index 1 transactions; the two derived flags are notified
        /// together so the views switch in one pass.
        /// </summary>
        public int SegmentedControlSelectedIndex
        {
            get => _segmentedControlSelectedIndex;
            set
            {
                _segmentedControlSelectedIndex = value;
                Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(SegmentedControlSelectedIndex));
                    RaisePropertyChanged(nameof(IsDetailsSelected));
                    RaisePropertyChanged(nameof(IsTransactionsSelected));
                });

                // Every selection of index 1 refetches the transaction lines; nothing is cached
                // between switches.
                if (_segmentedControlSelectedIndex == 1)
                {
                    _ = Task.Run(async () => await FetchOrderInfosAsync());
                }
            }
        }

        /// <summary>
        /// Setting true or false starts the dialog flow chosen by Marked; setting the same value
        /// again does nothing, and setting null only refreshes the "SignatureICON" binding.
        /// </summary>
        public bool? IsSigned
        {
            get => _isSigned;
            set
            {
                var changed = _isSigned != value;
                if (!changed)
                {
                    return;
                }

                _isSigned = value;

                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged("SignatureICON"));
                if (!value.HasValue)
                {
                    return;
                }

                // The flow runs on a background task, so the setter returns before the dialog
                // opens.
                _ = Task.Run(async () =>
                {
                    // For "EiUe-Auftrag" false marks and true signs; for "Markiert" and
                    // "Unterschrieben" the value is ignored and the flow follows the state; any
                    // other Marked text starts nothing.
                    if (Marked == "EiUe-Auftrag")
                    {
                        if (!value.Value)
                        {
                            await MarkOrderAsync();
                        }
                        else
                        {
                            await SignOrderAsync();
                        }
                    }
                    else if (Marked == "Markiert")
                    {
                        await MarkOrderAsync();
                    }
                    else if (Marked == "Unterschrieben")
                    {
                        await SignOrderAsync();
                    }
                });
            }
        }

        public bool IsDetailsSelected => SegmentedControlSelectedIndex == 0;

        public bool IsTransactionsSelected => SegmentedControlSelectedIndex == 1;

        public bool IsOrdersPageNameVisible
        {
            get => isOrdersPageNameVisible;
            private set
            {
                isOrdersPageNameVisible = value;
                Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(IsOrdersPageNameVisible)));
            }
        }

        public OrderDetailsPageViewModel(
            INavigationService navigationService,
            IBankOrdersManager bankOrdersManager,
            ILanguageUpdater languageUpdater,
            IDialogService dialogService,
            IAccountProvider accountProvider,
            IUMappeSecureStorage secureStorage,
            IPersistenceContextBase persistenceContext,
            IConfigManager configManager) : base(navigationService, languageUpdater)
        {
            _bankOrdersManager = bankOrdersManager;
            _languageUpdater = languageUpdater;
            _dialogService = dialogService;
            _accountProvider = accountProvider;
            _secureStorage = secureStorage;
            _persistenceContext = persistenceContext;
            _configManager = configManager;
        }

#pragma warning disable S2376

        public new event RefreshListViewAction RefreshListViewEvent;
#pragma warning restore

        /// <summary>
        /// Maps every fetched entity into a display row, then replaces OrderInfos as a whole so the
        /// list binding is notified once.
        /// </summary>
        private async Task FetchOrderInfosAsync()
        {
            var orderInfoEntities = await _bankOrdersManager.FetchBankOrderInfos(Order);
            OrderInfos = orderInfoEntities.Select(ToBankOrderInfo).ToList();
        }

        /// <summary>
        /// ExecutionDate is read as a tick count and shown as dd.MM.yyyy. Recipient and originator
        /// fields come from the first account info with the matching role; if no entry has that
        /// role, those three fields stay null. Rows start with IsVisible false.
        /// </summary>
        private static BankOrderInfo ToBankOrderInfo(BankOrderInfoEntity orderInfoEntity)
        {
            return new BankOrderInfo
            {
                Amount = orderInfoEntity.Amount,
                Credit = orderInfoEntity.Credit,
                Currency = orderInfoEntity.Currency,
                Description = orderInfoEntity.Description,
                ExecutionDate = string.Format("{0:dd.MM.yyyy}", new DateTime(orderInfoEntity.ExecutionDate)),
                FkBankOrderEntity = orderInfoEntity.FkBankOrderEntity,
                RecipientAccountHolder = orderInfoEntity.AccountInfos.FirstOrDefault(ai => ai.Role == Role.Recipient)?.AccountHolder,
                RecipientIban = orderInfoEntity.AccountInfos.FirstOrDefault(ai => ai.Role == Role.Recipient)?.AccountNumber,
                RecipientBankcode = orderInfoEntity.AccountInfos.FirstOrDefault(ai => ai.Role == Role.Recipient)?.BankCode,
                OriginatorAccountHolder = orderInfoEntity.AccountInfos.FirstOrDefault(ai => ai.Role == Role.Originator)?.AccountHolder,
                OriginatorIban = orderInfoEntity.AccountInfos.FirstOrDefault(ai => ai.Role == Role.Originator)?.AccountNumber,
                OriginatorBankcode = orderInfoEntity.AccountInfos.FirstOrDefault(ai => ai.Role == Role.Originator)?.BankCode,
                IsVisible = false
            };
        }

        private async Task SignOrderAsync()
        {
            // Passes for license types 2, 3 and 5; otherwise it blocks only once the trial has run
            // out. With TrialLicenseDays 30, a trial started 31 days ago blocks, one started 30
            // days ago still passes because the comparison is strict.
            if ((Settings.License == null || Settings.License.Type < 2 || Settings.License.Type == 4 || Settings.License.Type > 5) &&
                Settings.TrialLicenseStartDate < DateTime.Today - TimeSpan.FromDays(_configManager.TrialLicenseDays))
            {
                await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizedStrings.LicenseErrorTitle],
                    _languageUpdater[LocalizedStrings.TrialLicenseExpiredErrorMessageSigning],
                    _languageUpdater[LocalizedStrings.Ok]);
                return;
            }

            // IS_SIGNING_ORDER true makes the shared key dialog sign; MarkOrderAsync sends false
            // with the same other parameters.
            var dialogParameters = new DialogParameters
            {
                { UmappeDialogParameterNames.SIGNATURE_HOLDER_ID, SignatureHolderId },
                { UmappeDialogParameterNames.BANK_ORDER_ENTITY, Order },
                { UmappeDialogParameterNames.IS_SIGNING_ORDER, true },
                { UmappeDialogParameterNames.CONTRACT_TO_ACCEPT, false }
            };
            var dialogResult = await _dialogService.ShowDialog(UmappeDialogNames.KEY_PAGE, dialogParameters);

            // Clearing IsSigned here lets the user pick the same choice again and start a new
            // flow, since the setter ignores unchanged values.
            IsSigned = null;

            if (dialogResult == DialogResult.ACCEPTED)
            {
                // Navigation is marshaled to the main thread because this method runs on a
                // background task.
                await Device.InvokeOnMainThreadAsync<INavigationResult>(NavigateToOrdersPageAfterSigningAsync);
            }
            else if (dialogResult == DialogResult.NOT_ACCEPTED)
            {
                // FalseEUPasswordCounter at 4 gives a last warning; at 5 or more the local session
                // is wiped; lower counts show the plain failure message.
                if (Settings.FalseEUPasswordCounter == 4)
                {
                    await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizedStrings.Attention],
                        _languageUpdater[LocalizedStrings.TooManyFalseAuthenticationAttemptsMessage],
                        _languageUpdater[LocalizedStrings.Ok]);
                }
                else if (Settings.FalseEUPasswordCounter >= 5)
                {
                    // Clears settings, both stored AES keys, the data store and the login before
                    // telling the user and moving to the login page, so nothing of the session
                    // survives the last failed attempt.
                    Settings.Clear();
                    _secureStorage.DeleteAesKey(KeyType.AuthenticationPasswordKey);
                    _secureStorage.DeleteAesKey(KeyType.SignaturePasswordKey);
                    _persistenceContext.DeleteDataStore();
                    _persistenceContext.Logout();
                    await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizedStrings.Attention],
                        _languageUpdater[LocalizedStrings.NoMoreAttemptForAuthentication],
                        _languageUpdater[LocalizedStrings.Ok]);
                    await Device.InvokeOnMainThreadAsync(NavigateToLoginPage);
                }
                else
                {
                    await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizedStrings.Signature],
                        _languageUpdater[LocalizedStrings.SignatureFailedMessage],
                        _languageUpdater[LocalizedStrings.Ok]);
                }
            }
        }

        /// <summary>
        /// Mirrors SignOrderAsync with marking texts and IS_SIGNING_ORDER false; the same license
        /// gate and failed password handling apply.
        /// </summary>
        private async Task MarkOrderAsync()
        {
            if ((Settings.License == null || Settings.License.Type < 2 || Settings.License.Type == 4 || Settings.License.Type > 5) &&
                Settings.TrialLicenseStartDate < DateTime.Today - TimeSpan.FromDays(_configManager.TrialLicenseDays))
            {
                await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizedStrings.LicenseErrorTitle],
                    _languageUpdater[LocalizedStrings.TrialLicenseExpiredErrorMessageMarking],
                    _languageUpdater[LocalizedStrings.Ok]);
                return;
            }

            var dialogParameters = new DialogParameters
            {
                { UmappeDialogParameterNames.SIGNATURE_HOLDER_ID, SignatureHolderId },
                { UmappeDialogParameterNames.BANK_ORDER_ENTITY, Order },
                { UmappeDialogParameterNames.IS_SIGNING_ORDER, false },
                { UmappeDialogParameterNames.CONTRACT_TO_ACCEPT, false }
            };
            var dialogResult = await _dialogService.ShowDialog(UmappeDialogNames.KEY_PAGE, dialogParameters);

            IsSigned = null;

            if (dialogResult == DialogResult.ACCEPTED)
            {
                // On success it goes back with Refresh set so the orders page reloads.
                await Device.InvokeOnMainThreadAsync<INavigationResult>(NavigateToOrdersPageAsync);
            }
            else if (dialogResult == DialogResult.NOT_ACCEPTED)
            {
                if (Settings.FalseEUPasswordCounter == 4)
                {
                    await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizedStrings.Attention],
                        _languageUpdater[LocalizedStrings.TooManyFalseAuthenticationAttemptsMessage],
                        _languageUpdater[LocalizedStrings.Ok]);
                }
                else if (Settings.FalseEUPasswordCounter >= 5)
                {
                    Settings.Clear();
                    _secureStorage.DeleteAesKey(KeyType.AuthenticationPasswordKey);
                    _secureStorage.DeleteAesKey(KeyType.SignaturePasswordKey);
                    _persistenceContext.DeleteDataStore();
                    _persistenceContext.Logout();
                    await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizedStrings.Attention],
                        _languageUpdater[LocalizedStrings.NoMoreAttemptForAuthentication],
                        _languageUpdater[LocalizedStrings.Ok]);
                    await Device.InvokeOnMainThreadAsync(NavigateToLoginPage);
                }
                else
                {
                    // Only the title differs from the signing failure alert; the message text is
                    // the same.
                    await _dialogService.DisplayAlertAsync(_languageUpdater[LocalizedStrings.SmallProcedureConfirmation],
                        _languageUpdater[LocalizedStrings.SignatureFailedMessage],
                        _languageUpdater[LocalizedStrings.Ok]);
                }
            }
        }

        /// <summary>
        /// A tapped object that is not a BankOrderEntity turns into a null Order, which clears the
        /// signers and sets Marked to "EiUe-Auftrag".
        /// </summary>
        private void NavigateToOrderInformationPageAsync(object order)
        {
            _ = Task.Run(() => Order = order as BankOrderEntity);
        }

        /// <summary>
        /// Called only after Order was checked non-null. When no account is found, Origin and
        /// IsFkpOrigin keep their earlier values and still decide the name visibility below.
        /// </summary>
        private void SetFkpOrigin()
        {
            var account = _accountProvider.GetAccountById(Order.FkAccountEntity);

            if (account != null)
            {
                if (account.Origin == Entities.Origin.FKP)
                {
                    Origin = _languageUpdater[LocalizedStrings.FkpProcedure];
                    IsFkpOrigin = true;
                }
                else
                {
                    Origin = _languageUpdater[LocalizedStrings.EuProcedure];
                    IsFkpOrigin = false;
                }
            }

#pragma warning disable S121 // Use curly braces to surround the conditional block
            if (IsFkpOrigin)
#pragma warning restore S121 // Use curly braces to surround the conditional block
            {
                IsOrdersPageNameVisible = false;
            }
            else
            {
                // Outside FKP the originator name shows only when it is non-empty and differs from
                // the originator's UserID, compared ordinally, so a name equal to the id stays
                // hidden.
                IsOrdersPageNameVisible = !string.IsNullOrEmpty(Order.OriginatorInfo.Name) && !string.Equals(Order.OriginatorInfo.Name, Order.OriginatorInfo.UserID);
            }

        }

        /// <summary>
        /// Goes back with ("Refresh", true) so the previous page can reload after a signature.
        /// </summary>
        private async Task<INavigationResult> NavigateToOrdersPageAfterSigningAsync()
        {
            return await NavigationService.GoBackAsync(("Refresh", true));
        }

        private void NavigateToLoginPage()
        {
            // Called fully qualified through the extension class with the base NavigationService.
            UMappe.Navigation.NavigationServiceExtensionMethods.NavigateToLoginPage(NavigationService);
        }

        /// <summary>
        /// Same back navigation with Refresh as after signing, used when marking succeeded.
        /// </summary>
        private async Task<INavigationResult> NavigateToOrdersPageAsync()
        {
            return await NavigationService.GoBackAsync(("Refresh", true));
        }
    }
}
