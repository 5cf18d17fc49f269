/*
 * Asks the user for the signature password before one or more bank orders are signed or cancelled,
 * and closes the dialog with a result. Submitting checks the password against the stored signature
 * key. If it matches, the dialog either keeps the password for the session or runs InitAsync.
 * InitAsync sends the orders through the EBICS transaction manager and the FKP connection manager,
 * then reports success or the collected errors in an alert. The work runs on a background task
 * started by OnSubmit, so property notifications and the RequestClose calls are pushed back to the
 * main thread.
 */
using Prism;
using Prism.AppModel;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows.Input;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Services.EbicsTransaction;
using UMappe.Services.EBICS_Processor;
using UMappe.Services.FKP;
using UMappe.Services.FKP.Models;
using UMappe.Services.Localization;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using UMappe.Services.Security.Authentication;
using UMappe.Services.Security.SecureVaultStorage;
using UMappe.ViewModels;
using UMappe.Models;
using UMappe.Services.DialogService;
using UMappe.Services.XML.DTO.pain_007_001_02;
using Xamarin.Essentials;
using Xamarin.Forms;
using IDialogService = UMappe.Services.DialogService.IDialogService;

namespace UMappe.Dialogs
{
    public class SignPasswordDialogViewModel : BaseViewModel, IDialogAware, IAutoInitialize
    {
        private readonly IAuthenticator _Authenticator;
        private readonly IEbicsTransactionManager _EbicsTransactionManager;
        private readonly ICredentialService _CredentialsService;
        private readonly IDialogService _DialogService;
        private readonly ILanguageUpdater _LanguageUpdater;
        private readonly IFKPConnectionManager _FKPConnectionManager;
        private readonly IAccountProvider AccountProvider;
        private readonly IUMappeSecureStorage _SecureStorage;

        private ICommand _AcceptCommand;
        private ICommand _DeclineCommand;
        /// <summary>
        /// _Errors collects error text from the FKP calls of one InitAsync run. InitAsync clears it
        /// first, and later calls append to it, so it can hold messages from two calls. It is shown
        /// only when Settings.ShowErrorDetails is on.
        /// </summary>
        private string _Errors, _UserID;
        private BankOrderEntity _Order;
        private List<BankOrderEntity> _Orders;

        /// <summary>
        /// IsSign picks signing (true) or cancelling (false). When IsOnlyQuerySignPassword is true,
        /// a correct password is only kept in the credential service and no order is processed.
        /// </summary>
        private bool _IsSign, _IsOnlyQuerySignPassword;
        private string _SignPassword;

        public ICommand AcceptCommand
        {
            // The command is created on first access and reused after that.
            get { return this._AcceptCommand ?? (_AcceptCommand = new DelegateCommand(OnSubmit)); }
        }

        public ICommand DeclineCommand
        {
            get { return this._DeclineCommand ?? (_DeclineCommand = new DelegateCommand(OnDecline)); }
        }

        /// <summary>
        /// IAutoInitialize fills this from the dialog parameter "UserID". The true flag marks it as
        /// required.
        /// </summary>
        [AutoInitializeAttribute("UserID", true)]
        public string UserID
        {
            get { return _UserID; }
            // Setters can run from the background submit task, so the change notification is
            // marshalled to the main thread.
            set { _UserID = value; Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(UserID))); }
        }

        /// <summary>
        /// Optional single order. When it is set, InitAsync uses it ahead of Orders.
        /// </summary>
        [AutoInitializeAttribute("Order", false)]
        public BankOrderEntity Order
        {
            get { return _Order; }
            set { _Order = value; Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(Order))); }
        }

        /// <summary>
        /// Optional batch of orders. InitAsync uses it only when Order is null and the list is not
        /// empty.
        /// </summary>
        [AutoInitializeAttribute("Orders", false)]
        public List<BankOrderEntity> Orders
        {
            get { return _Orders; }
            set { _Orders = value; Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(Orders))); }
        }

        [AutoInitializeAttribute("IsSign", true)]
        public bool IsSign // true => sign, false => cancel
        {
            get { return _IsSign; }
            set { _IsSign = value; Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(IsSign))); }
        }

        [AutoInitializeAttribute("IsOnlyQuerySignPassword", false)]
        public bool IsOnlyQuerySignPassword
        {
            get { return _IsOnlyQuerySignPassword; }
            set { _IsOnlyQuerySignPassword = value; Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(IsOnlyQuerySignPassword))); }
        }

        public string SignPassword
        {
            get { return _SignPassword; }
            set { _SignPassword = value; Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(SignPassword))); }
        }

        /// <summary>
        /// Fixed popup width for the view to bind to.
        /// </summary>
        public double PopupWidth { get => 380; }

        /// <summary>
        /// Prism listens to this event to close the dialog. Each close path passes exactly one key:
        /// "Accepted", "Declined" or "PasswordValid" = false.
        /// </summary>
        public event Action<IDialogParameters> RequestClose;

        public SignPasswordDialogViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater,
            IAuthenticator authenticator, IEbicsTransactionManager ebicsTransactionManager, ICredentialService credentialsService, IDialogService dialogService, IAccountProvider accountProvider, IFKPConnectionManager fkpConnectionManager, IUMappeSecureStorage secureStorage) : base(navigationService, languageUpdater)
        {
            _Authenticator = authenticator;
            _EbicsTransactionManager = ebicsTransactionManager;
            _CredentialsService = credentialsService;
            _DialogService = dialogService;
            _LanguageUpdater = languageUpdater;
            _FKPConnectionManager = fkpConnectionManager;
            AccountProvider = accountProvider;
            _SecureStorage = secureStorage;
        }

        private async Task OnSubmitAsync()
        {
            // An empty password short-circuits, so the authenticator is not called and the input
            // counts as wrong.
            var enteredInitialPassword = !string.IsNullOrEmpty(SignPassword) && _Authenticator.Authenticate(SignPassword, KeyType.SignaturePasswordKey, out DerivedKey x);
            if (enteredInitialPassword)
            {
                // A correct password resets the counter of wrong signature-password entries.
                Settings.FalseEUPasswordCounter = 0;

                if (!IsOnlyQuerySignPassword)
                {
                    // InitAsync may throw, for example when no authentication password is
                    // available. The exception goes up to OnSubmit, which shows a generic alert
                    // and closes with "Declined" instead of "Accepted".
                    await InitAsync();
                }
                else
                {
                    // In query-only mode the password is kept for the session so the caller can
                    // sign later without asking again.
                    _CredentialsService.SessionSignaturePassword = SignPassword;
                }

                await Device.InvokeOnMainThreadAsync(OnAccept);
            }
            else
            {
                // Each wrong or empty entry raises the counter, and the dialog closes with
                // "PasswordValid" = false.
                Settings.FalseEUPasswordCounter++;

                await Device.InvokeOnMainThreadAsync(OnCancel);
            }
        }

        private void OnDecline()
        {
            // "Declined" is sent both when the user declines and when the submit task fails with
            // an exception.
            var parameters = new DialogParameters();
            parameters.Add("Declined", true);

            RequestClose?.Invoke(parameters);
        }

        private void OnAccept()
        {
            var parameters = new DialogParameters();
            parameters.Add("Accepted", true);

            RequestClose?.Invoke(parameters);
        }

        private void OnCancel()
        {
            var parameters = new DialogParameters();
            parameters.Add("PasswordValid", false);

            RequestClose?.Invoke(parameters);
        }

        private async Task InitAsync()
        {
            // processed starts false, so if neither Order nor a non-empty Orders is present, the
            // failure alert is shown.
            var processed = false;
            _Errors = string.Empty;

            // The session authentication password is preferred. The stored one is used only when
            // the session value is null or empty.
            var password = _CredentialsService.SessionAuthenticationPassword;

            if (string.IsNullOrEmpty(password))
            {
                password = _CredentialsService.AuthenticationPassword;
            }
            if (string.IsNullOrEmpty(password))
            {
                // With no usable authentication password the run stops with an exception before
                // any order is touched.
                throw new Exception(StringLibrary.UnknownErrorCheckPasswordAndRetry);
            }

            if (IsSign)
            {
                if (Order != null)
                {
                    var singleOrders = new List<BankOrderEntity>{
                        Order
                    };

                    // For EBICS orders, processed comes only from the EBICS call. The FKP
                    // submission that follows only adds its errors to _Errors.
                    if (Order.InterfaceOrigin == BankInterface.Ebics)
                    {
                        processed = await _EbicsTransactionManager.SignOrder(Order, password, SignPassword);
                        await AuthenticateAndSignOrderWith2FA(singleOrders, IsSign: true);
                    }
                    else
                    {
                        // Non-EBICS orders go through FKP alone, with the order hash signed by the
                        // EBICS manager and both passwords.
                        processed = await AuthenticateAndSignOrderWith2FA(singleOrders, password, SignPassword, IsSign: true);
                    }
                }
                else if (Orders != null && Orders.Count > 0)
                {
                    // The whole list goes down the path chosen by the first order's interface. A
                    // list whose first order is EBICS is sent fully to SignOrders.
                    if (Orders[0].InterfaceOrigin == BankInterface.Ebics)
                    {
                        processed = await _EbicsTransactionManager.SignOrders(Orders, password, SignPassword);
                        await AuthenticateAndSignOrderWith2FA(Orders, IsSign: true);
                    }
                    else
                    {
                        processed = await AuthenticateAndSignOrderWith2FA(Orders, password, SignPassword, IsSign: true);
                    }
                }
            }
            else if (Order != null) // case for cancel
            {
                var singleOrders = new List<BankOrderEntity>{
                    Order
                };

                if (Order.InterfaceOrigin == BankInterface.Ebics)
                {
                    processed = await _EbicsTransactionManager.CancelOrder(Order, password, SignPassword);
                    await AuthenticateAndSignOrderWith2FA(singleOrders, false);
                }
                else
                {
                    processed = await AuthenticateAndSignOrderWith2FA(singleOrders, password, SignPassword, false);
                }
            }
            else if (Orders != null && Orders.Count > 0) // case for cancel
            {
                if (Orders[0].InterfaceOrigin == BankInterface.Ebics)
                {
                    processed = await _EbicsTransactionManager.CancelOrders(Orders, password, SignPassword);
                    await AuthenticateAndSignOrderWith2FA(Orders, false);
                }
                else
                {
                    processed = await AuthenticateAndSignOrderWith2FA(Orders, password, SignPassword, false);
                }
            }

            if (processed)
            {
                // show the processing for 3 seconds because otherwise the user may miss this....
                await Task.Delay(3000);

                //for single orders
                if (IsSign)
                {
                    // The singular message is used for a single Order, or when the batch has fewer
                    // than two entries. For example, Order null with Orders.Count 1 gives
                    // "OrderSuccessfullySigned", and Count 3 gives the plural.
                    if (Order != null || (Orders != null && Orders.Count < 2))
                    {
                        await _DialogService.DisplayAlertAsync(string.Empty, _LanguageUpdater[StringLibrary.OrderSuccessfullySigned], _LanguageUpdater[StringLibrary.Close]);
                    }
                    else
                    {
                        await _DialogService.DisplayAlertAsync(string.Empty, _LanguageUpdater[StringLibrary.OrdersSuccessfullySigned], _LanguageUpdater[StringLibrary.Close]);
                    }
                }
                else
                {
                    if (Order != null || (Orders != null && Orders.Count < 2))
                    {
                        await _DialogService.DisplayAlertAsync(string.Empty, _LanguageUpdater[StringLibrary.OrderSuccessfullyCancelled], _LanguageUpdater[StringLibrary.Close]);
                    }
                    else
                    {
                        await _DialogService.DisplayAlertAsync(string.Empty, _LanguageUpdater[StringLibrary.OrdersSuccessfullyCancelled], _LanguageUpdater[StringLibrary.Close]);
                    }
                }
            }
            else
            {
                // Detailed errors appear only when the setting is on and some text was collected.
                // Otherwise the generic retry message is shown.
                if (Settings.ShowErrorDetails && !string.IsNullOrEmpty(_Errors))
                {
                    await _DialogService.DisplayAlertAsync(string.Empty, _Errors, _LanguageUpdater[StringLibrary.Close]);
                }
                else
                {
                    await _DialogService.DisplayAlertAsync(string.Empty, _LanguageUpdater[StringLibrary.ActionNotPossibleFailureRetry], _LanguageUpdater[StringLibrary.Close]);
                }
            }
        }

        //for multiple orders
        private async Task<bool> AuthenticateAndSignOrderWith2FA(List<BankOrderEntity> FCSBODataBankOrders, string password, string signpasswort, bool IsSign)
        {
            // FKP login data comes from secure storage. Unlike the other overload, login is
            // attempted even if these values are empty.
            var fkpUserId = _SecureStorage.LoadFKPUserID();
            var fkpPassword = _SecureStorage.LoadFKPPassword();
            var fkpBankcode = _SecureStorage.LoadFKPBankcode();

            var loginParameters = new FKPLoginParameters { BLZ = fkpBankcode, UserId = fkpUserId, Password = fkpPassword };

            var loginResult = false;

            try
            {
                var submittedCount = 0;
                // always login first
                var result = await _FKPConnectionManager.LoginAsync(loginParameters);

                if (result != null && result.Success)
                {
                    foreach (var BodyDataBankOrder in FCSBODataBankOrders)
                    {
                        // An empty hash result skips the order. That order is then never counted,
                        // so the method returns false.
                        var secureStore = await _EbicsTransactionManager.GetSignedOrderHashForBankOrder(BodyDataBankOrder, password, signpasswort, true);

                        if (!string.IsNullOrEmpty(secureStore))
                        {
                            // The order's account is found by matching its foreign key against all
                            // accounts. An order without a matching account is skipped and also
                            // makes the result false.
                            var orderAccount = AccountProvider.GetAllAccounts().Where(x => x.Id == BodyDataBankOrder.FkAccountEntity).FirstOrDefault();

                            if (orderAccount != null)
                            {
                                var fkpparams = await _FKPConnectionManager.CreateBaseParametersWithDefaultValuesAsync<FKPAuftragUnterschriftEinreichenParameters>();

                                fkpparams.TeilnehmerId = orderAccount.Context.UserId;
                                fkpparams.KundenId = orderAccount.Context.PartnerId;
                                // Only the first bank code of the account is sent.
                                fkpparams.BLZ = orderAccount.BankCodes[0];
                                fkpparams.BIC = orderAccount.BIC;
                                fkpparams.AuftragId = BodyDataBankOrder.DateiID;
                                fkpparams.AuftragHash = BodyDataBankOrder.DataDigest;
                                // When signing, the signed hash and status "T" are sent. When
                                // cancelling, an empty signature and status "A" are sent.
                                fkpparams.Signatur = (IsSign) ? secureStore : string.Empty;
                                fkpparams.SignaturStatus = (IsSign) ? "T" : "A";

                                var fkpresult = await _FKPConnectionManager.AuftragUnterschriftEinreichenAsync(fkpparams);

                                if (fkpresult != null)
                                {
                                    // The counter grows only on a non-null result, and the flag is
                                    // recomputed each time. With 3 orders all submitted, the
                                    // counts are 1, 2, 3 and the result is true. If one order is
                                    // skipped, the count stops at 2 and the result stays false.
                                    loginResult = ++submittedCount == FCSBODataBankOrders.Count;
                                }
                            }
                        }
                    }
                }
            }
            catch (FKPException fex)
            {
                // FKP exceptions add their full text and every value in their Data dictionary to
                // _Errors, one per line.
                _Errors += fex.ToString() + "\r\n";
                foreach (System.Collections.DictionaryEntry val in fex.Data)
                {
                    _Errors += val.Value?.ToString() + "\r\n";
                }
            }
            catch (Exception ex)
            {
                _Errors += ex.Message + "\r\n";
            }
            // After an exception the method returns whatever the flag held at that moment, which
            // is false when only some orders were submitted.
            return loginResult;
        }

        //for multiple orders
        private async Task<bool> AuthenticateAndSignOrderWith2FA(List<BankOrderEntity> FCSBODataBankOrders, bool IsSign)
        {
            var fkpUserId = _SecureStorage.LoadFKPUserID();
            var fkpPassword = _SecureStorage.LoadFKPPassword();
            var fkpBankcode = _SecureStorage.LoadFKPBankcode();

            var loginParameters = new FKPLoginParameters { BLZ = fkpBankcode, UserId = fkpUserId, Password = fkpPassword };

            var loginResult = false;

            try
            {
                // Without a stored FKP user ID, password and bank code, nothing is submitted and
                // the method returns false.
                if (!string.IsNullOrEmpty(fkpUserId) && !string.IsNullOrEmpty(fkpPassword) && !string.IsNullOrEmpty(fkpBankcode))
                {
                    var result = await _FKPConnectionManager.LoginAsync(loginParameters);

                    if (result != null && result.Success)
                    {
                        foreach (var BodyDataBankOrder in FCSBODataBankOrders)
                        {
                            var orderAccount = AccountProvider.GetAllAccounts().Where(x => x.Id == BodyDataBankOrder.FkAccountEntity).FirstOrDefault();

                            if (orderAccount != null)
                            {
                                // Only EBICS orders whose account comes from FKP are reported. Any
                                // other order is silently skipped.
                                if (BodyDataBankOrder.InterfaceOrigin == BankInterface.Ebics && orderAccount.Origin == Origin.FKP)
                                {
                                    var fkpparams = await _FKPConnectionManager.CreateBaseParametersWithDefaultValuesAsync<FKPAuftragUnterschriftEinreichenParameters>();

                                    fkpparams.TeilnehmerId = orderAccount.Context.UserId;
                                    fkpparams.KundenId = orderAccount.Context.PartnerId;
                                    fkpparams.BLZ = orderAccount.BankCodes[0];
                                    fkpparams.BIC = orderAccount.BIC;
                                    fkpparams.AuftragId = BodyDataBankOrder.DateiID;
                                    fkpparams.SignaturStatus = (IsSign) ? "T" : "A";

                                    var fkpresult = await _FKPConnectionManager.AuftragUnterschriftEinreichenAsync(fkpparams);

                                    if (fkpresult != null)
                                    {
                                        // Set on the first non-null result and never reset, so a
                                        // later failure does not make the result false.
                                        loginResult = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (FKPException fex)
            {
                _Errors += fex.ToString() + "\r\n";
                foreach (System.Collections.DictionaryEntry val in fex.Data)
                {
                    _Errors += val.Value?.ToString() + "\r\n";
                }
            }
            catch (Exception ex)
            {
                _Errors += ex.Message + "\r\n";
            }

            // If an exception occurs after an earlier submission succeeded, true is still
            // returned.
            return loginResult;
        }

        /// <summary>
        /// The dialog never blocks being closed.
        /// </summary>
        public bool CanCloseDialog() => true;

        public void OnDialogClosed()
        {

        }

        /// <summary>
        /// Parameters are applied to the properties through IAutoInitialize, so nothing is read
        /// here.
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {

        }

        /// <summary>
        /// The submit work runs on a thread-pool task and is not awaited, so the command returns at
        /// once. Any exception from OnSubmitAsync, including the missing-password exception from
        /// InitAsync, ends in a generic alert and a "Declined" close.
        /// </summary>
        private void OnSubmit() => Task.Run(async () =>
        {
            try
            {
                await OnSubmitAsync();
            }
            catch (Exception)
            {
                await _DialogService.DisplayAlertAsync(string.Empty, _LanguageUpdater[StringLibrary.ActionNotPossibleFailureRetry], _LanguageUpdater[StringLibrary.Close]);
                await Device.InvokeOnMainThreadAsync(OnDecline);
            }
        });
    }
}
