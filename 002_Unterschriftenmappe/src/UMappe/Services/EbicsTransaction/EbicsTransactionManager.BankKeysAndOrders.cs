/*
 * Builds EBICS requests for key exchange and for the order overview, queues them as pelratix.Task
 * items, starts a transaction and returns a task tied to a completion source for that operation.
 * Each public method first resets shared fields: the mode, the unsent task list and its completion
 * source. Most methods then check the password to get a derived key, load the accounts with that
 * key, and pass each chosen account through CreateMembershipAccess and CreateTask.
 * ExecuteTransaction runs only when tasks are queued; otherwise the completion source is finished
 * at once. A second call before the first ends replaces the first call's list and completion
 * source.
 */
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
        /// <summary>
        /// Queues one INI order carrying the account's public user signature key. The task resolves
        /// false at once for a null account or one without a private signature key; otherwise it
        /// stays pending until iniRequestCompletionSource is completed elsewhere.
        /// </summary>
        public Task<bool> SendPublicUserSignKey(AccountEntity account)
        {
            _currentMode = EbicsTransactionMode.SendDebitOrCreditNote;
            _unsentTasks = new List<pelratix.Task>();
            iniRequestCompletionSource = new TaskCompletionSource<bool>();
            _accounts = new List<AccountEntity>(); // fake an empty list ... _accounts must not be null!

            // A null account makes the null-conditional yield null, so it takes the false branch
            // instead of throwing.
            if (account?.GetKey(KeyType.PrivateUserSignatureKey) != null)
            {
                EbicsAccessDto access = CreateMembershipAccess(account);
                EbicsOrderDetailsDto orderDetails = new EbicsOrderDetailsDto() { OrderType = "INI", OrderAttribute = "DZHNN", OrderID = string.Empty };
                // The INI order text from OrderDataProvider is turned into UTF-8 bytes, then
                // Base64, because DataBase64 holds encoded text.
                EbicsOrderdataDto orderData = new EbicsOrderdataDto() { DataBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes((OrderDataProvider.GetINIOrderData(account)))) };
                EbicsDto dto = new EbicsDto(orderDetails, orderData);

                pelratix.Task task = CreateTask(access, dto);
                _unsentTasks.Add(task);

                if (_unsentTasks.Count > 0)
                {
                    ExecuteTransaction();
                }
            }
            else
            {
                // TrySetResult does not throw if the source has already been completed.
                iniRequestCompletionSource.TrySetResult(false);
            }

            return iniRequestCompletionSource.Task;
        }

        /// <summary>
        /// Queues one HPB request for each fully set-up account loaded with the password's derived
        /// key. It resolves false when the password fails or no account qualifies.
        /// </summary>
        public Task<bool> FetchPublicBankKeys(String authPassword)
        {
            _currentMode = EbicsTransactionMode.InitialiseUser;
            _unsentTasks = new List<pelratix.Task>();

            DerivedKey key = null;
            // A null or empty password counts as not authenticated without calling the
            // authenticator, so key stays null.
            bool authenticated = string.IsNullOrEmpty(authPassword) ? false : _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out key);

            // The source is created before branching, so every path returns the same instance.
            hpbRequestCompletionSource = new TaskCompletionSource<bool>();

            if (authenticated)
            {

                _accounts = _accountProvider.GetAllAccounts(key);

                // A null account list is treated as empty, which ends in a false result.
                foreach (AccountEntity account in (_accounts ?? new List<AccountEntity>()))
                {
                    // Skips any account whose setup is incomplete. For example, an account with
                    // INI sent but HIA not sent gets no HPB request.
                    if (!account.BankKeysConfirmedByUser ||
                        !account.HiaHasBeenSentToBankServer ||
                        !account.IniHasBeenSentToBankServer ||
                        account.Disabled ||
                        account.NeedsNewBankKeysConfirmation)
                    {
                        continue;
                    }

                    EbicsAccessDto access = CreateMembershipAccess(account);
                    EbicsOrderDetailsDto orderDetails = new EbicsOrderDetailsDto() { OrderType = "HPB", OrderID = string.Empty, OrderAttribute = "DZHNN" };
                    // HPB sends no order data, so an empty data DTO is used.
                    EbicsOrderdataDto orderData = new EbicsOrderdataDto();
                    EbicsDto hiaDto = new EbicsDto(orderDetails, orderData);

                    pelratix.Task task = CreateTask(access, hiaDto);
                    _unsentTasks.Add(task);
                }
                if (this._unsentTasks.Count > 0)
                {
                    ExecuteTransaction();
                }
                else
                {
                    hpbRequestCompletionSource.TrySetResult(false);
                }
            }
            else
            {
                hpbRequestCompletionSource.TrySetResult(false);
            }

            return hpbRequestCompletionSource.Task;
        }

        /// <summary>
        /// Queues HPB for the given account whatever its flags are. Whether the request is sent
        /// depends only on the accounts loaded with the password. For example, a valid password
        /// with zero stored accounts resolves false even though a task was queued.
        /// </summary>
        public Task<bool> FetchPublicBankKeys(AccountEntity account, String authPassword)
        {
            _currentMode = EbicsTransactionMode.InitialiseUser;
            _unsentTasks = new List<pelratix.Task>();

            DerivedKey key = null;
            bool authenticated = string.IsNullOrEmpty(authPassword) ? false : _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out key);

            hpbRequestCompletionSource = new TaskCompletionSource<bool>();

            if (authenticated)
            {

                _accounts = _accountProvider.GetAllAccounts(key);

                // Counts the loaded accounts, not the account that was passed in.
                bool transactionsNeedToBeSent = _accounts.Count > 0;

                EbicsAccessDto access = CreateMembershipAccess(account);
                EbicsOrderDetailsDto orderDetails = new EbicsOrderDetailsDto() { OrderType = "HPB", OrderID = string.Empty, OrderAttribute = "DZHNN" };
                EbicsOrderdataDto orderData = new EbicsOrderdataDto();
                EbicsDto hiaDto = new EbicsDto(orderDetails, orderData);

                pelratix.Task task = CreateTask(access, hiaDto);
                _unsentTasks.Add(task);

                if (transactionsNeedToBeSent)
                {
                    ExecuteTransaction();
                }
                else
                {
                    hpbRequestCompletionSource.TrySetResult(false);
                }
            }
            else
            {
                hpbRequestCompletionSource.TrySetResult(false);
            }

            return hpbRequestCompletionSource.Task;
        }

        /// <summary>
        /// Requests the HVZ order overview for every account that is fully set up and has fetching
        /// enabled. The result is _accountOverview, which stays empty when the password fails or no
        /// account qualifies.
        /// </summary>
        public Task<List<BankOrderEntity>> ObtainOrders(String authPassword)
        {
            _currentMode = EbicsTransactionMode.DownloadAllOrderStatementsOfAccount;
            _unsentTasks = new List<pelratix.Task>();

            hvzRequestCompletionSource = new TaskCompletionSource<List<BankOrderEntity>>();
            // A fresh list keeps an earlier call's orders out of this result.
            this._accountOverview = new List<BankOrderEntity>();

            DerivedKey key = null;
            bool authenticated = string.IsNullOrEmpty(authPassword) ? false : _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out key);

            if (authenticated)
            {

                _accounts = _accountProvider.GetAllAccounts(key);

                foreach (AccountEntity account in (_accounts ?? new List<AccountEntity>()))
                {
                    // Besides the HPB conditions, requires EnabledFetchingInfos and all four keys:
                    // the bank's public authentication and encryption keys and the user's private
                    // authentication and encryption keys.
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

                    EbicsAccessDto access = CreateMembershipAccess(account);

                    // The parameters node carries a single ChangedSince pair with an empty value.
                    var orderParams = new EbicsOrderParametersDto { NodeName = "AuftragsID" };
                    orderParams.KeyValuePairs = new List<EbicsKeyValuePairDto>
                    {
                        new EbicsKeyValuePairDto("ChangedSince", "")
                    };
                    EbicsOrderDetailsDto orderDetails = new EbicsOrderDetailsDto()
                    {
                        OrderType = "HVZ",
                        OrderID = string.Empty,
                        OrderAttribute = "DZHNN",
                        OrderParameters = orderParams
                    };
                    EbicsOrderdataDto orderData = new EbicsOrderdataDto();
                    EbicsDto hkdDto = new EbicsDto(orderDetails, orderData);

                    pelratix.Task task = CreateTask(access, hkdDto);
                    _unsentTasks.Add(task);
                }

                if (this._unsentTasks.Count <= 0)
                {
                    // With nothing to send, the task completes with the empty list instead of
                    // failing, so callers always get a list.
                    this.hvzRequestCompletionSource.TrySetResult(this._accountOverview);
                    return this.hvzRequestCompletionSource.Task;
                }
                else
                {
                    ExecuteTransaction();
                }
            }
            else
            {
                // A failed password also yields the empty list, so callers cannot tell it apart
                // from having no eligible accounts.
                this.hvzRequestCompletionSource.TrySetResult(this._accountOverview);
            }

            return hvzRequestCompletionSource.Task;
        }
    }
}
