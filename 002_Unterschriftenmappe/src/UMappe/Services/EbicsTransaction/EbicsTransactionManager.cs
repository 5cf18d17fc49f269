/*
 * Builds EBICS protocol tasks for bank accounts and runs them through the mivoria CFConnector,
 * passing this class to it as its IClientCFConnector. Each public request method resets the shared
 * per-request state (queued tasks, account list, current mode) and creates a fresh
 * TaskCompletionSource. It then builds access and order data, queues a task and calls
 * ExecuteTransaction before returning the source's Task. Only the early-exit paths complete the
 * source inside these methods. ExecuteTransaction records every queued task id and links it to a
 * matching account so results can be mapped back. All this state lives in instance fields, so
 * overlapping requests on one instance overwrite each other's data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using mivoria;
using pelratix;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Resx;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using Task = pelratix.Task;

namespace UMappe.Services.EbicsTransaction
{
    public partial class EbicsTransactionManager : IEbicsTransactionManager, mivoria.IClientCFConnector
    {
        /// <summary>
        /// Each request kind has its own completion source. The shown methods replace theirs on
        /// every call, so a caller never receives a Task left over from an earlier request.
        /// </summary>
        private TaskCompletionSource<bool> _connectionTest;
        private TaskCompletionSource<bool> _getSupportedEBICSVersions;
        private TaskCompletionSource<List<BankOrderEntity>> _getAccountOverview;
        private TaskCompletionSource<List<BankOrderInfoEntity>> _getAccountOrderOverview;
        private TaskCompletionSource<bool> _sendInitLetter;
        private TaskCompletionSource<List<String>> hevRequestCompletionSource;
        private TaskCompletionSource<bool> hiaRequestCompletionSource;
        private TaskCompletionSource<bool> _updateBankInitForPrivateUserData;
        private TaskCompletionSource<bool> _sendPublicUserAuthCryptKeysForFKP;
        private TaskCompletionSource<System.Boolean> _changePasswordFKP;
        private TaskCompletionSource<System.String> _updateAccountFKP;

        /// <summary>
        /// Filled by a public request method and consumed, in insertion order, by
        /// ExecuteTransaction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Task> _unsentTask;
        /// <summary>
        /// Holds the id of every task handed to the connector in the last run, in the order they
        /// were added, whether or not an account was linked.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<String> _unsentResult;
        /// <summary>
        /// Set by each request before CreateTask runs, because CreateTask picks the task class from
        /// this value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private EbicsTransactionMode _taskMode;
        /// <summary>
        /// Searched by ExecuteTransaction to link tasks to accounts. Both shown requests reset it
        /// to an empty list, so their tasks get no link.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<AccountEntity> _taskToAccountLink;

        /// <summary>
        /// Maps a task id to its account. It is rebuilt at the start of every ExecuteTransaction
        /// call.
        /// </summary>
        private Dictionary<String, AccountEntity> _taskResultToAccountLink;

        private Key _tempA009Key;
        private Key _actualA009Key;
        private Key _actualE002Key;
        private DerivedKey _actualA006Key;
        private DerivedKey _tempA006Key;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<BankOrderEntity> _accountOverviewResult;
        private readonly IAuthenticator _authenticator;
        private readonly IAccountProvider _accountProvider;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private String _lastError;

        private List<Task> _unsentTasks
        {
            set { _unsentTask = value; }
            get { return _unsentTask; }
        }

        private List<String> _unsentResults
        {
            set { _unsentResult = value; }
            get { return _unsentResult; }
        }

        private EbicsTransactionMode _currentMode
        {
            set { _taskMode = value; }
            get { return _taskMode; }
        }

        private List<AccountEntity> _accounts
        {
            get { return _taskToAccountLink; }
            set { _taskToAccountLink = value; }
        }

        private List<BankOrderEntity> _accountOverview
        {
            get { return _accountOverviewResult; }
            set { _accountOverviewResult = value; }
        }

        /// <summary>
        /// Reset to an empty string at the start of every ExecuteTransaction call.
        /// </summary>
        public String LastError
        {
            get { return _lastError; }
            private set { _lastError = value; }
        }

        public EbicsTransactionManager(IAuthenticator authenticator, IAccountProvider accountProvider)
        {
            _authenticator = authenticator;
            _accountProvider = accountProvider;
        }

        /// <summary>
        /// Builds connection data for an account. Each non-blank Alternate* value overrides the
        /// matching Context value. For example, AlternateMemberID "  " falls back to
        /// Context.UserId, while "X1" is used as is. The order id is always empty.
        /// </summary>
        private static EbicsAccessDto CreateMembershipAccess(AccountEntity account)
        {
            String orderId = string.Empty;

            String senderId = string.IsNullOrWhiteSpace(account.AlternateMemberID)
                ? account.Context.UserId
                : account.AlternateMemberID;
            String recipientId =
                string.IsNullOrWhiteSpace(account.AlternateCustomerID)
                    ? account.Context.PartnerId
                    : account.AlternateCustomerID;

            // Uses the first bank code, or an empty string when the list is null or empty.
            // Checking for null first avoids an exception on accounts without codes.
            return new EbicsAccessDto(
                (account.BankCodes != null && account.BankCodes.Count > 0) ? account.BankCodes[0] : string.Empty,
                orderId, senderId, recipientId, 1, 10, 0, 25, 0, 280, 3)
            {
                BankUrl = string.IsNullOrWhiteSpace(account.AlternateUrl) ? account.Context.Url : account.AlternateUrl,
                HostId = string.IsNullOrWhiteSpace(account.AlternateHostID) ? account.Context.HostId : account.AlternateHostID
            };
        }

        /// <summary>
        /// Loads the kernel configuration from the resource-named debug config file and default key
        /// password. Each call returns a new object, so ExecuteTransaction can change it without
        /// affecting later runs.
        /// </summary>
        private static CFConnectorConfigKernel GetDefatultKernelConfig()
        {
            var configPath = new DefaultKernelConfig(Strings.Initialisation_DebugConfigurationFile, Strings.Initialisation_DefaultKeyPassword);
            return configPath.KernelConfig; // returns the settings to a CFConnectorConfigKernel variable
        }

        /// <summary>
        /// The mode is first passed through ToOrderMode, and the result picks the task class. The
        /// listed retrieval types get a download task, the listed submission types an upload task,
        /// and SignOrderHash a sign-order task. Any other value returns null.
        /// </summary>
        private Task CreateTask(AccessDto access, EbicsDto ebicsInfo)
        {
            Task task = null;

            switch (this._currentMode.ToOrderMode())
            {
                case EbicsTransactionMode.HVZ:
                case EbicsTransactionMode.HVT:
                case EbicsTransactionMode.HPB:
                case EbicsTransactionMode.HEV:
                    task = new TaskEbicsDownload(access, ebicsInfo);
                    break;
                case EbicsTransactionMode.MultiHVE:
                case EbicsTransactionMode.MultiHVS:
                case EbicsTransactionMode.PUB:
                case EbicsTransactionMode.HCA:
                case EbicsTransactionMode.HIA:
                case EbicsTransactionMode.INI:
                case EbicsTransactionMode.HVS:
                case EbicsTransactionMode.SPR:
                case EbicsTransactionMode.HVE:
                    task = new TaskEbicsUpload(access, ebicsInfo);
                    break;
                case EbicsTransactionMode.SignOrderHash:
                    task = new TaskEbicsSignOrder(access, ebicsInfo);
                    break;
            }

            return task;
        }

        /// <summary>
        /// Runs all queued tasks on one connector. It records each task id in _unsentResults and
        /// links it to an account in _taskResultToAccountLink before a single Execute call.
        /// </summary>
        private void ExecuteTransaction()
        {
            try
            {
                var kernelConfig = GetDefatultKernelConfig();
                // Key data is exchanged through the connector callback interface this class
                // implements, rather than read by the kernel on its own.
                kernelConfig.SecurityKeyDataIoViaCallback = true;
                LastError = string.Empty;

                // Fresh collections for every run keep ids and links from a previous run out of
                // this one.
                _unsentResults = new List<string>();
                _taskResultToAccountLink = new Dictionary<String, AccountEntity>();


                // The using block disposes the connector after Execute, including when an
                // exception escapes the loop.
                using (var connector = new mivoria.CFConnector(this, kernelConfig))
                {
                    // A null queue is treated as empty, so Execute still runs with no tasks.
                    foreach (var task in this._unsentTasks ?? new List<Task>())
                    {
                        connector.AddTask(task);


                        // The three branches differ only in the task type tested. Each extracts an
                        // EbicsAccessDto and takes the first account whose Context.UserId or
                        // AlternateMemberID equals the access TargetId or OwnerId. For example, an
                        // account with UserId "U1" matches an access whose OwnerId is "U1".
                        if (task is mivoria.TaskEbicsDownload taskEbicsDownload)
                        {
                            AccessDto accessDto = taskEbicsDownload.Access;
                            mivoria.EbicsAccessDto accessDto1;
                            if (accessDto is mivoria.EbicsAccessDto @params)
                            {
                                accessDto1 = @params;
                            }
                            else
                            {
                                accessDto1 = null;
                            }

                            if (accessDto1 != null)
                            {
                                AccountEntity linkedAccount = this._accounts.Find(match => match.Context.UserId == accessDto1.TargetId ||
                                                                                           match.Context.UserId == accessDto1.OwnerId ||
                                                                                           (match.AlternateMemberID == accessDto1.TargetId ||
                                                                                            match.AlternateMemberID == accessDto1.OwnerId));
                                if (linkedAccount != null)
                                {
                                    // Dictionary.Add throws on a repeated task id. The exception
                                    // lands in the catch below and skips Execute for the whole
                                    // batch.
                                    this._taskResultToAccountLink.Add(task.TaskId, linkedAccount);
                                }
                            }
                        }
                        else if (task is mivoria.TaskEbicsUpload taskEbicsUpload)
                        {
                            AccessDto accessDto = taskEbicsUpload.Access;
                            mivoria.EbicsAccessDto accessDto1;
                            if (accessDto is mivoria.EbicsAccessDto @params)
                            {
                                accessDto1 = @params;
                            }
                            else
                            {
                                accessDto1 = null;
                            }

                            if (accessDto1 != null)
                            {
                                AccountEntity linkedAccount = this._accounts.Find(match => match.Context.UserId == accessDto1.TargetId ||
                                                                                           match.Context.UserId == accessDto1.OwnerId ||
                                                                                           (match.AlternateMemberID == accessDto1.TargetId ||
                                                                                            match.AlternateMemberID == accessDto1.OwnerId));
                                if (linkedAccount != null)
                                {
                                    this._taskResultToAccountLink.Add(task.TaskId, linkedAccount);
                                }
                            }
                        }
                        else
                        {
                            // Combines the type check and the cast in one pattern. Anything that
                            // is not a sign-order task carrying an EbicsAccessDto yields null and
                            // gets no link.
                            mivoria.EbicsAccessDto accessDto = (task is TaskEbicsSignOrder taskEbicsSignOrder && taskEbicsSignOrder.Access is mivoria.EbicsAccessDto accessDto1) ? accessDto1 : null;
                            
                            if (accessDto is mivoria.EbicsAccessDto @params)
                            {
                                AccountEntity linkedAccount = this._accounts.Find(match => match.Context.UserId == @params.TargetId ||
                                                                                           match.Context.UserId == @params.OwnerId ||
                                                                                           (match.AlternateMemberID == @params.TargetId ||
                                                                                            match.AlternateMemberID == @params.OwnerId));
                                if (linkedAccount != null)
                                {
                                    this._taskResultToAccountLink.Add(task.TaskId, linkedAccount);
                                }
                            }
                        }

                        // Every task id is recorded here, including tasks that found no account.
                        this._unsentResults.Add(task.TaskId);
                    }

                    // Execute starts only after every task has been added and linked, so all links
                    // exist before processing begins.
                    connector.Execute();
                }
            }
            catch (Exception ex)
            {
                ((mivoria.IClientCFConnector)this).SetStatusText($"{Strings.Generic_ErrorCaughtPleaseReportThisError} {ex.StackTrace}");
            }
        }

        /// <summary>
        /// Queues a single HEV download for the given bank. If the URL or host id is missing, it
        /// completes at once with an empty list and no connection is made.
        /// </summary>
        public Task<List<String>> GetSupportedEBICSVersions(String blz, String url, String hostId)
        {
            hevRequestCompletionSource = new TaskCompletionSource<List<string>>();

            this._unsentTasks = new List<Task>();
            this._accounts = new List<AccountEntity>();
            this._currentMode = EbicsTransactionMode.HEV;

            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(hostId))
            {
                hevRequestCompletionSource.TrySetResult(new List<string>());
                return hevRequestCompletionSource.Task;
            }

            // A temporary account with empty user and partner ids. CreateMembershipAccess
            // therefore sends empty sender and recipient ids, and no stored account is needed.
            var account = new AccountEntity
            {
                BankCodes = new List<string> { blz },
                Context = new ContextEntity { Url = url, HostId = hostId, UserId = string.Empty, PartnerId = string.Empty },
                EnabledFetchingInfos = true
            };

            var access = CreateMembershipAccess(account);

            // The order id is left empty and the transfer attribute is N. The order data is empty
            // because the request carries no payload.
            var orderDetails = new EbicsOrderDetailsDto
            {
                OrderType = EbicsTransactionMode.HEV.ToEBICSIdentifier(),
                OrderID = string.Empty,
                OrderAttribute = TransferType.N.ToEBICSIdentifier()
            };

            var orderData = new EbicsOrderdataDto();
            var ebicsInfo = new EbicsDto(orderDetails, orderData);

            var task = this.CreateTask(access, ebicsInfo);

            this._unsentTasks.Add(task);

            // Exceptions inside ExecuteTransaction are reported through SetStatusText and not
            // rethrown. The Task below is returned either way.
            ExecuteTransaction();

            return hevRequestCompletionSource.Task;
        }

        /// <summary>
        /// Sends the HIA upload for an account. If the account is null or lacks either private key,
        /// it completes with false and sends nothing. Because of short-circuit evaluation, GetKey
        /// is never called on a null account.
        /// </summary>
        public Task<bool> SendPublicUserAuthCryptKeys(AccountEntity account)
        {
            hiaRequestCompletionSource = new TaskCompletionSource<bool>();

            this._unsentTasks = new List<Task>();
            this._accounts = new List<AccountEntity>();

            this._currentMode = EbicsTransactionMode.HIA;

            if (account == null ||
                account.GetKey(KeyType.PrivateUserAuthenticationKey) == null ||
                account.GetKey(KeyType.PrivateUserEncryptionKey) == null)
            {
                hiaRequestCompletionSource.TrySetResult(false);
                return hiaRequestCompletionSource.Task;
            }

            var access = CreateMembershipAccess(account);

            var orderDetails = new EbicsOrderDetailsDto
            {
                OrderType = EbicsTransactionMode.HIA.ToEBICSIdentifier(),
                OrderAttribute = TransferType.O.ToEBICSIdentifier(),
                OrderID = string.Empty
            };

            // The HIA order text from OrderDataProvider is encoded as UTF-8 and then Base64, the
            // form EbicsOrderdataDto carries.
            var orderData = new EbicsOrderdataDto
            {
                DataBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(OrderDataProvider.GetHIAOrderData(account)))
            };

            var ebicsInfo = new EbicsDto(orderDetails, orderData);

            var task = this.CreateTask(access, ebicsInfo);

            this._unsentTasks.Add(task);

            // After the Add above, Count is at least one, so ExecuteTransaction runs on this path.
            bool hasContent = this._unsentTasks.Count > 0;

            if (hasContent)
            {
                ExecuteTransaction();
            }

            return hiaRequestCompletionSource.Task;
        }
    }
}
