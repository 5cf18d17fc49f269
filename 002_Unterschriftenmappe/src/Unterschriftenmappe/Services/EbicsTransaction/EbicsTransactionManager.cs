using mivoria;
using pelratix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using UMappe.Entities;
using UMappe.Extensions;
using UMappe.Helpers;
using UMappe.Models;
using UMappe.Services.Provider;
using UMappe.Services.Security;

namespace UMappe.Services.EbicsTransaction
{
    public partial class EbicsTransactionManager : IEbicsTransactionManager, mivoria.IClientCFConnector
    {
        public Task<bool> SendPublicUserSignKey(AccountEntity account)
        {
            _transactionMode = EbicsTransactionMode.SendDebitOrCreditNote;
            _transactionsTasks = new List<pelratix.Task>();
            _ebicsTransactionResult = new TaskCompletionSource<bool>();
            _accounts = new List<AccountEntity>(); // fake an empty list ... _accounts must not be null!

            if (account?.GetKey(KeyType.PrivateUserSignatureKey) != null)
            {
                EbicsAccessDto access = _createAccess(account);
                EbicsOrderDetailsDto orderDetails = new EbicsOrderDetailsDto() { OrderType = "HCS", OrderAttribute = "DZHNN", OrderID = string.Empty };
                EbicsOrderdataDto orderData = new EbicsOrderdataDto() { DataBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes((OrderDataProvider.GetINIOrderData(account)))) };
                EbicsDto dto = new EbicsDto(orderDetails, orderData);

                pelratix.Task task = _sendEbicsTransaction(access, dto);
                _transactionsTasks.Add(task);

                if (_transactionsTasks.Count > 0)
                {
                    _startEbicsTransactions();
                }
            }
            else
            {
                _ebicsTransactionResult.TrySetResult(false);
            }

            return _ebicsTransactionResult.Task;
        }

        public Task<bool> FetchPublicBankKeys(String authPassword)
        {
            _transactionMode = EbicsTransactionMode.InitialiseUser;
            _transactionsTasks = new List<pelratix.Task>();

            bool authenticated = string.IsNullOrEmpty(authPassword) ? false : _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out DerivedKey key);

            _orderResult = new TaskCompletionSource<bool>();

            if (authenticated)
            {

                _accounts = _accountProvider.GetAllAccounts(key);

                foreach (AccountEntity account in (_accounts ?? new List<AccountEntity>()))
                {
                    if (!account.BankKeysConfirmedByUser ||
                        !account.HiaHasBeenSentToBankServer ||
                        !account.IniHasBeenSentToBankServer ||
                        account.Disabled ||
                        account.NeedsNewBankKeysConfirmation)
                    {
                        continue;
                    }

                    EbicsAccessDto access = _createAccess(account);
                    EbicsOrderDetailsDto orderDetails = new EbicsOrderDetailsDto() { OrderType = "HIA", OrderID = string.Empty, OrderAttribute = "DZNNN" };
                    EbicsOrderdataDto orderData = new EbicsOrderdataDto();
                    EbicsDto hiaDto = new EbicsDto(orderDetails, orderData);

                    pelratix.Task task = _sendEbicsTransaction(access, hiaDto);
                    _transactionsTasks.Add(task);
                }
                if (this._transactionsTasks.Count > 0)
                {
                    _startEbicsTransactions();
                }
                else
                {
                    _orderResult.TrySetResult(false);
                }
            }
            else
            {
                _orderResult.TrySetResult(false);
            }

            return _orderResult.Task;
        }

        public Task<bool> FetchPublicBankKeys(AccountEntity account, String authPassword)
        {
            _transactionMode = EbicsTransactionMode.InitialiseUser;
            _transactionsTasks = new List<pelratix.Task>();

            bool authenticated = string.IsNullOrEmpty(authPassword) ? false : _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out DerivedKey key);

            _orderResult = new TaskCompletionSource<bool>();

            if (authenticated)
            {

                _accounts = _accountProvider.GetAllAccounts(key);

                bool transactionsNeedToBeSent = _accounts.Count > 0;

                EbicsAccessDto access = _createAccess(account);
                EbicsOrderDetailsDto orderDetails = new EbicsOrderDetailsDto() { OrderType = "HIA", OrderID = string.Empty, OrderAttribute = "DZNNN" };
                EbicsOrderdataDto orderData = new EbicsOrderdataDto();
                EbicsDto hiaDto = new EbicsDto(orderDetails, orderData);

                pelratix.Task task = _sendEbicsTransaction(access, hiaDto);
                _transactionsTasks.Add(task);

                if (transactionsNeedToBeSent)
                {
                    _startEbicsTransactions();
                }
                else
                {
                    _orderResult.TrySetResult(false);
                }
            }
            else
            {
                _orderResult.TrySetResult(false);
            }

            return _orderResult.Task;
        }

        public Task<List<BankOrderEntity>> ObtainOrders(String authPassword)
        {
            _transactionMode = EbicsTransactionMode.DownloadAllOrderStatementsOfAccount;
            _transactionsTasks = new List<pelratix.Task>();

            _dialogResult = new TaskCompletionSource<List<BankOrderEntity>>();
            this.BankOrders = new List<BankOrderEntity>();

            bool authenticated = string.IsNullOrEmpty(authPassword) ? false : _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out DerivedKey key);

            if (authenticated)
            {

                _accounts = _accountProvider.GetAllAccounts(key);

                foreach (AccountEntity account in (_accounts ?? new List<AccountEntity>()))
                {
                    if (!account.BankKeysConfirmedByUser ||
                        !account.HiaHasBeenSentToBankServer ||
                        !account.IniHasBeenSentToBankServer ||
                        account.Disabled ||
                        !account.EnabledFetchingInfos ||
                        account.NeedsNewBankKeysConfirmation ||
                        account.GetKey(KeyType.PublicBankAuthenticationKey) == null ||
                        account.GetKey(KeyType.PublicBankEncryptionKey) == null ||
                        account.GetKey(KeyType.PrivateUserAuthenticationKey) == null ||
                        account.GetKey(KeyType.PrivateUserEncryptionKey) == null)
                    {
                        continue;
                    }

                    EbicsAccessDto access = _createAccess(account);

                    var orderParams = new EbicsOrderParametersDto { NodeName = "AuftragsID" };
                    orderParams.KeyValuePairs = new List<EbicsKeyValuePairDto>
                    {
                        new EbicsKeyValuePairDto("ChangedSince", "")
                    };
                    EbicsOrderDetailsDto orderDetails = new EbicsOrderDetailsDto()
                    {
                        OrderType = "HKD",
                        OrderID = string.Empty,
                        OrderAttribute = "DZHNN",
                        OrderParameters = orderParams
                    };
                    EbicsOrderdataDto orderData = new EbicsOrderdataDto();
                    EbicsDto hkdDto = new EbicsDto(orderDetails, orderData);

                    pelratix.Task task = _sendEbicsTransaction(access, hkdDto);
                    _transactionsTasks.Add(task);
                }

                if (this._transactionsTasks.Count <= 0)
                {
                    this._dialogResult.TrySetResult(this.BankOrders);
                    return this._dialogResult.Task;
                }
                else
                {
                    _startEbicsTransactions();
                }
            }
            else
            {
                this._dialogResult.TrySetResult(this.BankOrders);
            }

            return _dialogResult.Task;
        }
    }
}
