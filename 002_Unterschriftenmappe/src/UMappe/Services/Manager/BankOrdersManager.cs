/*
 * Collects bank orders from the EBICS transaction service and the FKP server, merges and stores
 * them, and loads the payment lines of one order. FetchBankOrders runs the EBICS fetch (requesting
 * missing public bank keys first), then the per-account FKP fetch, copies FKP status fields onto
 * EBICS orders with the same OrderID, and rewrites the stored orders and type 1 push items.
 * CheckForNewOrdersInPushService compares a fresh EBICS fetch with those type 1 items and with
 * type 2 items it keeps itself. FKP order details arrive in segments whose joined XML is parsed by
 * message variant. FKP failures become text in LastFKPErrors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

using UMappe.Models;
using UMappe.Entities;
using UMappe.Helpers; //Configuration Settings
using UMappe.Diagnostics;
using UMappe.Services.EbicsTransaction;
using UMappe.Services.FKP;
using UMappe.Services.FKP.Models;
using UMappe.Services.Marshaller;
using UMappe.Services.Provider;
using UMappe.Services.Security.Authentication;
using UMappe.Services.Security.SecureVaultStorage;
using UMappe.Services.XML;
using UMappe.Services.XML.DTO.pain_008_001_02_GBIC_3;
using UMappe.Services.XML.DTO.container_nnn_001_02_GBIC_3;
using UMappe.Persistence.ContextMgmt;
using UMappe.Persistence.Repositories;
using System.Linq;

namespace UMappe.Services.Manager
{
    /// <summary>
    /// Manage all bank orders.
    /// </summary>
    public class BankOrdersManager : IBankOrdersManager
    {
        /// <summary>
        /// Persistence handle. A null Connection means it has not been opened yet, so the fetch and
        /// push methods call Login with the app password before they use it.
        /// </summary>
        private readonly IPersistenceContextBase persistenceContext;
        /// <summary>
        /// Holds the stored bank orders, which FetchBankOrders clears and rewrites as a whole on
        /// each run.
        /// </summary>
        private readonly IBankOrderEntityRepository bankOrderEntityRepository;
        private readonly IEbicsTransactionManager ebicsTransactionService;
        private readonly IFKPConnectionManager fkpConnectionService;
        private readonly IAccountProvider accountProvider;
        private readonly ICredentialService credentialsService;
        private readonly IUMappeSecureStorage secureStorage;
        /// <summary>
        /// Holds digests of orders as push items: type 1 for orders known at the last full fetch,
        /// type 2 for orders already covered by a notification.
        /// </summary>
        private readonly IPushNotificationItemEntityRepository pushNotificationItemEntityRepository;

        /// <summary>
        /// Error text from the latest FKP call. Each FKP fetch resets it to empty and then appends
        /// one message per line, so callers must read it right after the call they care about.
        /// </summary>
        public string LastFKPErrors { get; private set; }

        /// <summary>
        /// Only stores the collaborators and checks none of them, so a null dependency surfaces as
        /// an exception on first use, in whichever method needs it.
        /// </summary>
        public BankOrdersManager(IPersistenceContextBase persistenceContext
            , IBankOrderEntityRepository bankOrderEntityRepository
            , IEbicsTransactionManager ebicsTransactionManager
            , IFKPConnectionManager fkpConnectionManager
            , IAccountProvider accountProvider
            , ICredentialService credentialsService
            , IUMappeSecureStorage secureStorage
            , IPushNotificationItemEntityRepository pushNotificationItemEntityRepository)
        {
            this.persistenceContext = persistenceContext;
            this.bankOrderEntityRepository = bankOrderEntityRepository;
            ebicsTransactionService = ebicsTransactionManager;
            fkpConnectionService = fkpConnectionManager;
            this.accountProvider = accountProvider;
            this.credentialsService = credentialsService;
            this.secureStorage = secureStorage;
            this.pushNotificationItemEntityRepository = pushNotificationItemEntityRepository;
        }

        /// <summary>
        /// Called to fetch all BankOrders from the bank interfaces and store them in persistence.
        /// </summary>
        /// <param name="onlyMarked">Filter passed on to the fkp order request.</param>
        /// <param name="onlyFKP">Filter if only fkp orders should be fetched.</param>
        /// <returns>List of bank orders.</returns>
        public async Task<List<BankOrderEntity>> FetchBankOrders(bool onlyMarked = false, bool onlyFKP = false)
        {
            // Starts empty so that, with onlyFKP set, the EBICS side adds nothing to the merge or
            // to the result.
            List<BankOrderEntity> ebicsBankOrders = new List<BankOrderEntity>();
            if (!onlyFKP)
            {
                ebicsBankOrders = await this.FetchEbicsBankOrders();
            }

            // The FKP fetch runs whatever onlyFKP says. It yields null when FKP credentials are
            // missing or a login fails; otherwise it yields a list that may be partial, with the
            // reasons left in LastFKPErrors.
            List<BankOrderEntity> updatedBankOrders = await this.FetchFKPBankOrders(onlyMarked);

            // Sorted newest first by originator timestamp. List.Find returns the first match, so
            // when several FKP orders share an OrderID, the newest one supplies the values copied
            // onto the EBICS order below.
            if (updatedBankOrders != null)
                updatedBankOrders = updatedBankOrders.OrderByDescending(it => it.OriginatorInfo.Timestamp).ToList();

            // Each EBICS order takes Markiert, Status, Ablage and DateiID from the FKP order with
            // the same OrderID, and the EBICS entity is changed in place. For example, EBICS order
            // "A" with Status X and FKP order "A" with Status Y leaves the EBICS order at Y. EBICS
            // orders without an FKP counterpart keep their own values.
            if (ebicsBankOrders != null && updatedBankOrders != null)
            {
                foreach (BankOrderEntity ebicsBankOrder in ebicsBankOrders)
                {
                    BankOrderEntity updateableBankOrder = updatedBankOrders.Find(it => it.OrderID == ebicsBankOrder.OrderID);
                    if (updateableBankOrder != null && updateableBankOrder.Markiert != ebicsBankOrder.Markiert)
                    {
                        ebicsBankOrder.Markiert = updateableBankOrder.Markiert;
                    }

                    if (updateableBankOrder != null && updateableBankOrder.Status != ebicsBankOrder.Status)
                    {
                        ebicsBankOrder.Status = updateableBankOrder.Status;
                    }

                    if (updateableBankOrder != null && updateableBankOrder.Ablage != ebicsBankOrder.Ablage)
                    {
                        ebicsBankOrder.Ablage = updateableBankOrder.Ablage;
                    }

                    if (updateableBankOrder != null && updateableBankOrder.DateiID != ebicsBankOrder.DateiID)
                    {
                        ebicsBankOrder.DateiID = updateableBankOrder.DateiID;
                    }
                }
            }

            // Only fkp orders filed in the folder are taken over
            List<BankOrderEntity> bankOrders = new List<BankOrderEntity>();
            // The comparison with "Mappe" is exact and case-sensitive. FKP orders with any other
            // Ablage value, including null, are dropped from both the result and storage.
            if (updatedBankOrders != null && updatedBankOrders.Count > 0)
            {
                List<BankOrderEntity> folderOrders = updatedBankOrders.Where(it => it.Ablage == "Mappe").ToList();
                bankOrders.AddRange(folderOrders);
            }

            // The result lists the kept FKP orders first, newest first, followed by the EBICS
            // orders in the order the transaction service returned them. An order present in both
            // channels appears once per channel.
            bankOrders.AddRange(ebicsBankOrders);
            // Opened lazily. GetAppPassword only traces an empty password and still hands it to
            // Login.
            if (this.persistenceContext.Connection == null)
            {
                this.persistenceContext.Login(this.GetAppPassword());
            }

            // Replaces the type 1 push items with the digests of the non-FKP orders just fetched,
            // and CheckForNewOrdersInPushService treats these as already known. With
            // Settings.UsePushMessages off, the type 1 set is left empty, so a later check counts
            // every fetched EBICS order as unknown.
            persistenceContext.Connection.RunInTransaction(() =>
            {
                this.pushNotificationItemEntityRepository.RemoveAllThat
                (
                    it => it.Type == 1
                );
                foreach (BankOrderEntity bankOrder in bankOrders ?? new List<BankOrderEntity>())
                {
                    if (bankOrder.InterfaceOrigin != BankInterface.Fkp && Settings.UsePushMessages)
                    {
                        this.pushNotificationItemEntityRepository.AddOrUpdate
                        (
                            new PushNotificationItemEntity
                            {
                                DataDigest = bankOrder.DataDigest,
                                Type = 1
                            }
                        );
                    }
                }
            });
            // Clears every stored bank order, then writes back those that pass the same test as
            // the push items: not from the FKP interface, and only while Settings.UsePushMessages
            // is on. FKP orders are therefore returned to the caller but not stored by this
            // method.
            persistenceContext.Connection.RunInTransaction(() =>
            {
                this.bankOrderEntityRepository.RemoveAll();
                foreach (BankOrderEntity bankOrder in bankOrders ?? new List<BankOrderEntity>())
                {
                    if (bankOrder.InterfaceOrigin != BankInterface.Fkp && Settings.UsePushMessages)
                    {
                        this.bankOrderEntityRepository.AddOrUpdate(bankOrder);
                    }
                }
            });

            // Returns the merged list regardless of what was stored, so callers also see the FKP
            // folder orders.
            return bankOrders;
        }

        /// <summary>
        /// Returns one dedicted bank order.
        /// </summary>
        /// <param name="orderID">ID of the bank order.</param>
        /// <returns>BankOrder</returns>
        public BankOrderEntity FetchBankOrderByID(string orderID)
        {
            return null;
        }

        /// <summary>
        /// Called to fetch the bank order infos of a given bank order.
        /// </summary>
        /// <returns>Fetched bankorder info.</returns>
        /// <param name="order">Bank order to look the infos for.</param>
        public async Task<List<BankOrderInfoEntity>> FetchBankOrderInfos(BankOrderEntity order)
        {
            // Without a session or stored authentication password, the method returns null for
            // every order, FKP ones included, even though the FKP path loads its own credentials
            // from secure storage.
            var authenticationPassword = this.GetAuthenticationPassword();
            if (string.IsNullOrEmpty(authenticationPassword))
            {
                return null;
            }

            // Only orders marked as EBICS go to the transaction service; every other origin is
            // handled as FKP.
            if (order.InterfaceOrigin == BankInterface.Ebics)
            {
                var serializedOrderInfo = (await this.ebicsTransactionService.ObtainOrderInfos(order, authenticationPassword));
                return serializedOrderInfo;
            }

            var serializedFkpOrderInfo = await this.FetchFKPOrderInfo(order);
            return serializedFkpOrderInfo;
        }

        /// <summary>
        /// Reports how many freshly fetched EBICS orders are new, once per set of orders. Example:
        /// fetched digests a, b, c; type 1 items {a}; type 2 items {a, b}. orderCount1 is 2 (b, c)
        /// and orderCount2 is 1 (c), so type 2 becomes {a, b, c} and 2 is returned. Repeating the
        /// call with the same orders finds orderCount2 at 0 and returns 0 until the fetched set
        /// changes.
        /// </summary>
        public async Task<int> CheckForNewOrdersInPushService()
        {
            // The push item repository needs an open connection before the Load calls below.
            if (this.persistenceContext.Connection == null)
            {
                this.persistenceContext.Login(this.GetAppPassword());
            }

            // A live EBICS request, including the possible public bank key fetch. Nothing from FKP
            // takes part in push counting.
            List<BankOrderEntity> ebicsOrders = await this.FetchEbicsBankOrders();
            if (ebicsOrders == null || ebicsOrders.Count == 0)
            {
                return 0;
            }

            // orders that were already known at the last update
            HashSet<string> knownHashes = new HashSet<string>(this.pushNotificationItemEntityRepository.Load(it => it.Type == 1)?.Select(it => it.DataDigest) ?? Array.Empty<string>());
            // Counts per order, so two fetched orders with the same digest both count.
            int orderCount1 = ebicsOrders.Count(order => !knownHashes.Contains(order.DataDigest));
            if (orderCount1 <= 0)
            {
                return 0;
            }

            // orders a notification has already been sent for
            HashSet<string> notifiedHashes = new HashSet<string>(this.pushNotificationItemEntityRepository.Load(it => it.Type == 2)?.Select(it => it.DataDigest) ?? Array.Empty<string>());
            // Zero here means every fetched order was already part of the previous notification,
            // so nothing new is reported even if orderCount1 is positive.
            int orderCount2 = ebicsOrders.Count(order => !notifiedHashes.Contains(order.DataDigest));
            if (orderCount2 <= 0)
            {
                return 0;
            }

            // Type 2 is replaced by the full current digest set rather than added to, so digests
            // of orders that left the bank stop counting as notified. When the connection is still
            // null, nothing is recorded but the count is still returned.
            this.persistenceContext.Connection?.RunInTransaction(() =>
            {
                this.pushNotificationItemEntityRepository.RemoveAllThat
                (
                    it => it.Type == 2
                );
                foreach (BankOrderEntity ebicsOrder in ebicsOrders ?? new List<BankOrderEntity>())
                {
                    this.pushNotificationItemEntityRepository.AddOrUpdate
                    (
                        new PushNotificationItemEntity
                        {
                            DataDigest = ebicsOrder.DataDigest,
                            Type = 2
                        }
                    );
                }
            });

            // Returns the number of orders unknown since the last FetchBankOrders, which can
            // exceed orderCount2, the number not yet notified.
            return orderCount1;
        }

        #region Network operations Bank Interface

        /// <summary>
        /// Fetches all orders via the ebics interface, fetching the public bank keys first if required.
        /// </summary>
        /// <returns>BankOrder list.</returns>
        private async Task<List<BankOrderEntity>> FetchEbicsBankOrders()
        {
            // The password may be null or empty. It is passed on unchanged, and
            // GetAuthenticationPassword only traces that case.
            string authenticationPassword = this.GetAuthenticationPassword();
            await this.FetchPublicBankKeysIfRequired(authenticationPassword);
            return await this.ebicsTransactionService.ObtainOrders(authenticationPassword);
        }

        /// <summary>
        /// Fetches the public bank keys when an initialised account is still missing them.
        /// </summary>
        /// <param name="authenticationPassword">Password used for the ebics transaction.</param>
        private async Task FetchPublicBankKeysIfRequired(string authenticationPassword)
        {
            // Considers only the accounts this provider call returns. A null list means no key
            // fetch at all.
            List<AccountEntity> accounts = this.accountProvider.GetAllAccountsWithNoUserKeys();
            if (accounts == null)
            {
                return;
            }

            // One account is enough to trigger the fetch. It must be enabled, have its bank keys
            // confirmed by the user, have both HIA and INI sent, and lack either the public bank
            // authentication key or the public bank encryption key. A single FetchPublicBankKeys
            // call then follows, not one per account.
            bool bankKeysMissing = accounts.Any(it => !it.Disabled
                && it.BankKeysConfirmedByUser
                && it.HiaHasBeenSentToBankServer
                && it.IniHasBeenSentToBankServer
                && (it.GetKey(KeyType.PublicBankAuthenticationKey) == null || it.GetKey(KeyType.PublicBankEncryptionKey) == null));
            if (bankKeysMissing)
            {
                await this.ebicsTransactionService.FetchPublicBankKeys(authenticationPassword);
            }
        }

        /// <summary>
        /// Returns the app password used to open the persistence.
        /// </summary>
        private string GetAppPassword()
        {
            // The value is returned even when empty. The error trace is the only signal, and Login
            // receives the empty value.
            string appPassword = this.credentialsService.AppPassword;
            if (string.IsNullOrEmpty(appPassword))
            {
                Trace.TraceError("No app password available.", CustomExceptionTypes.BANKORDERSMANAGER_ERROR, null);
            }

            return appPassword;
        }

        /// <summary>
        /// Returns the password used for the bank transactions.
        /// </summary>
        private string GetAuthenticationPassword()
        {
            // The session password takes precedence. The stored AuthenticationPassword is used
            // only when the session one is null or empty.
            string authenticationPassword = this.credentialsService.SessionAuthenticationPassword;
            if (string.IsNullOrEmpty(authenticationPassword))
            {
                authenticationPassword = this.credentialsService.AuthenticationPassword;
            }

            if (string.IsNullOrEmpty(authenticationPassword))
            {
                // When both are empty, this is traced and the empty value is returned, which makes
                // FetchBankOrderInfos return null.
                Trace.TraceError("No authentication password available.", CustomExceptionTypes.BANKORDERSMANAGER_ERROR, null);
            }

            return authenticationPassword;
        }

        /// <summary>
        /// Importieren und anzeigen aller Aufträge die frei gegeben werden müssen.
        /// (FK001 - Überweisung und FK002 - Einzug).
        /// </summary>
        /// <returns>BankOrder list.</returns>
        private async Task<List<BankOrderEntity>> FetchFKPBankOrders(bool onlyMarked)
        {
            // Credentials are loaded once and reused for every account. The FKP bank code here is
            // used for login, while each order request carries the account's own first bank code.
            string UserId = "";
            string Password;
            string fkp_bankcode = secureStorage.LoadFKPBankcode();
            Password = secureStorage.LoadFKPPassword();
            UserId = secureStorage.LoadFKPUserID();

            // Only accounts whose Origin is FKP are queried, in the order the provider returns
            // them.
            List<AccountEntity> authorisedAccountEntities = new List<AccountEntity>(accountProvider.GetAllAccounts().Where(it => it.Origin == Origin.FKP));

            // initiate bank Orders container
            List<BankOrderEntity> fkpAuthorisedBankOrders = new List<BankOrderEntity>();

            // Reset so that the text reflects only this fetch.
            LastFKPErrors = string.Empty;

            try
            {
                AccountEntity authorisedAccount;
                FKPLoginParameters login;
                FKPLoginResult loginResult;
                FKPAuftragGetZuUnterschreibenParameters parameters;
                FKPAuftragGetZuUnterschreibenResult result;

                // contact the fkp server for every bank account
                foreach (var account in authorisedAccountEntities)
                {
                    // The credential test sits inside the loop. With no FKP accounts, missing
                    // credentials still yield an empty list; with at least one account, even a
                    // disabled one, they yield null.
                    if (string.IsNullOrEmpty(UserId) || string.IsNullOrEmpty(Password) || string.IsNullOrEmpty(fkp_bankcode))
                    {
                        return null;
                    }

                    // Disabled accounts and accounts with info fetching turned off are skipped
                    // without contacting the server.
                    if (account.Disabled || !account.EnabledFetchingInfos)
                    {
                        continue;
                    }

                    authorisedAccount = account;
                    login = new FKPLoginParameters()
                    {
                        BLZ = fkp_bankcode,
                        UserId = UserId,
                        Password = Password,
                    };

                    // Logs in anew for each account. A failed login returns null and discards the
                    // orders already collected from earlier accounts.
                    loginResult = await this.fkpConnectionService.LoginAsync(login);
                    if (loginResult == null || loginResult?.Success == false)
                    {
                        return null;
                    }

                    parameters = await this.fkpConnectionService.CreateBaseParametersWithDefaultValuesAsync<FKPAuftragGetZuUnterschreibenParameters>();
                    // onlyMarked true sends the filter string "0"; false sends "1".
                    parameters.Filter = onlyMarked ? "0" : "1";
                    // Takes the first bank code, so the account needs at least one. Partner and
                    // user ids come from the account context.
                    parameters.BLZ = authorisedAccount.BankCodes[0]; // bankaccount as account entity from database
                    parameters.KundenId = authorisedAccount.Context.PartnerId;
                    parameters.TeilnehmerId = authorisedAccount.Context.UserId;
                    parameters.BIC = authorisedAccount.BIC;

                    result = await this.fkpConnectionService.AuftragGetZuUnterschreibenAsync(parameters);

                    // A missing payload counts as no orders for this account and is not recorded
                    // as an error.
                    if (result?.Payload != null)
                    {
                        foreach (FKPAuftragZuUnterschreiben auftrag in result.Payload.Auftragsliste)
                        {
                            // A marshalling failure for one order is added to LastFKPErrors, and
                            // the remaining orders of the list are still converted.
                            try
                            {
                                var bankOrder = FKPAuftragToBankOrderEntityMarshaller.Marshall(auftrag, authorisedAccount);
                                // Marking the order as FKP keeps it out of storage and push items
                                // in FetchBankOrders, and routes its details to FetchFKPOrderInfo.
                                bankOrder.InterfaceOrigin = BankInterface.Fkp;
                                if (bankOrder != null)
                                {
                                    fkpAuthorisedBankOrders.Add(bankOrder);
                                }
                            }
                            catch (Exception ex)
                            {
                                LastFKPErrors += ex.Message + Environment.NewLine;
                            }
                        }
                    }

                    login = null;
                    loginResult = null;
                    parameters = null;
                    result = null;
                    authorisedAccount = null;
                }
            }
            catch (FKPException fkpException)
            {
                // An FKPException stops the loop. Its full text and each Data value go to
                // LastFKPErrors one per line, and the orders collected so far are still returned.
                LastFKPErrors += fkpException.ToString() + Environment.NewLine;
                foreach (DictionaryEntry entry in fkpException.Data)
                {
                    LastFKPErrors += entry.Value?.ToString() + Environment.NewLine;
                }
            }
            catch (Exception ex)
            {
                // Any other exception adds only its message, and the partial list is returned as
                // well.
                LastFKPErrors += ex.Message + Environment.NewLine;
            }

            return fkpAuthorisedBankOrders;
        }

        /// <summary>
        /// Importieren and anzeigen der Informationen eines Auftrags.
        /// (FKP Service PU213 - Auftrag holen)
        /// </summary>
        /// <param name="order">Anzuzeigender Auftrag</param>
        /// <returns>BankOrderInfo list.</returns>
        private async Task<List<BankOrderInfoEntity>> FetchFKPOrderInfo(BankOrderEntity order)
        {
            // Stays empty, and is returned that way, when the order's account cannot be found.
            List<BankOrderInfoEntity> bankAccountInfo = new List<BankOrderInfoEntity>();

            string UserId = "";
            string Password;
            UserId = secureStorage.LoadFKPUserID();
            Password = secureStorage.LoadFKPPassword();
            string fkp_bankcode = secureStorage.LoadFKPBankcode();

            // fetch account entity of the order
            var account = accountProvider.GetAllAccounts().Where(it => it.Id == order.FkAccountEntity).FirstOrDefault();

            // Reset so that the text reflects only this download.
            LastFKPErrors = string.Empty;

            try
            {
                if (order != null && account != null)
                {
                    // Missing FKP credentials return null rather than the empty list, so callers
                    // can get two different results that both mean no data.
                    if (string.IsNullOrEmpty(UserId) || string.IsNullOrEmpty(Password) || string.IsNullOrEmpty(fkp_bankcode))
                    {
                        return null;
                    }

                    FKPAuftragGetAuftragDetailParameters auftragParameters;
                    FKPAuftragGetAuftragDetailResult result;

                    FKPLoginParameters login = new FKPLoginParameters()
                    {
                        BLZ = fkp_bankcode,
                        UserId = UserId,
                        Password = Password,
                    };

                    // A login precedes every detail download, and a failed login returns null.
                    var loginResult = await this.fkpConnectionService.LoginAsync(login);

                    if (loginResult == null || loginResult?.Success == false)
                    {
                        return null;
                    }

                    // show all xml segments because they are all concatenated to one valid xml document
                    int i = 0;
                    string xmlPart = string.Empty;
                    // Segment ids run from "0" to AnzahlSegmente minus one as decimal strings; for
                    // example, 3 segments fetch "0", "1" and "2". A segment without payload is
                    // skipped silently, so the joined text can lack a part. With zero segments the
                    // text stays empty and only the DTAZV check is tried.
                    while (i < order.AnzahlSegmente)
                    {
                        // Fresh default parameters for each segment, with the order's DateiID sent
                        // as AuftragId.
                        auftragParameters = await this.fkpConnectionService.CreateBaseParametersWithDefaultValuesAsync<FKPAuftragGetAuftragDetailParameters>();
                        auftragParameters.AuftragId = order.DateiID;
                        auftragParameters.SegmentId = i.ToString();
                        auftragParameters.KundenId = account.Context.PartnerId;
                        auftragParameters.TeilnehmerId = account.Context.UserId;
                        auftragParameters.BLZ = account.BankCodes[0]; // bankaccount as account entity from database
                        auftragParameters.BIC = account.BIC;

                        result = await this.fkpConnectionService.AuftragGetAuftragDetailAsync(auftragParameters);
                        if (result?.Payload?.Auftrag != null)
                        {
                            xmlPart += result.Payload.Auftrag.SegmentInhalt;
                        }

                        i++;
                        auftragParameters = null;
                        result = null;
                    }

                    // distinguish direct debit and sepa transfer
                    // because one serializer for both results in exception.

                    // Ueberweisungssammelauftrag pain.001.02
                    if (xmlPart.Contains("conxml"))
                    {
                        // The substring tests are tried in sequence, and the first hit picks the
                        // parser. The container test must stay ahead of the CstmrCdtTrfInitn test
                        // because container items carry a credit transfer initiation, as read
                        // below. Each item is cast to MsgPain001 and yields one info entity per
                        // credit transfer transaction.
                        conxml retValueChanges1 = XMLParser<conxml>.Parse(xmlPart);
                        if (retValueChanges1 != null)
                        {
                            foreach (var itemsc in retValueChanges1.Items)
                            {
                                MsgPain001 mpain1 = itemsc as MsgPain001;
                                PaymentInstructionInformationSCT[] pmtArr1 = mpain1.Document.CstmrCdtTrfInitn.PmtInf;
                                for (int j = 0; j < pmtArr1.Length; j++)
                                {
                                    PaymentInstructionInformationSCT pmt = pmtArr1[j];

                                    // The execution date is the DateTime ticks of the requested
                                    // execution date. The other branches use the group header
                                    // creation time instead, or the current time when there is no
                                    // header.
                                    long ValueDate1 = pmt.ReqdExctnDt.Ticks;

                                    // One originator entry per payment info block, built from the
                                    // debtor and shared by reference among all of that block's
                                    // transactions.
                                    AccountInfoEntity mainAccountValueChanges1 = new AccountInfoEntity();
                                    mainAccountValueChanges1.Role = Role.Originator;
                                    if (pmt.DbtrAcct != null && pmt.DbtrAcct.Id != null)
                                        mainAccountValueChanges1.AccountNumber = pmt.DbtrAcct.Id.IBAN;
                                    if (pmt.Dbtr != null)
                                        mainAccountValueChanges1.AccountHolder = pmt.Dbtr.Nm;
                                    if (pmt.DbtrAgt != null && pmt.DbtrAgt.FinInstnId != null)
                                        mainAccountValueChanges1.BankCode = pmt.DbtrAgt.FinInstnId.Item.ToString();
                                    // The same bank code clean-up runs in every branch:
                                    // "NOTPROVIDED" in any letter case and any code starting with
                                    // the HEMSLIEBIG prefix become empty, and null becomes empty.
                                    // For example, "notprovided" turns into "" while an ordinary
                                    // BIC stays as read.
                                    if (mainAccountValueChanges1.BankCode.ToUpper() == "NOTPROVIDED")
                                        mainAccountValueChanges1.BankCode = string.Empty;
                                    if (mainAccountValueChanges1.BankCode.ToUpper().StartsWith("HEMSLIEBIG"))
                                        mainAccountValueChanges1.BankCode = string.Empty;
                                    if (string.IsNullOrEmpty(mainAccountValueChanges1.BankCode))
                                        mainAccountValueChanges1.BankCode = string.Empty;
                                    if (pmt.CdtTrfTxInf != null)
                                    {
                                        CreditTransferTransactionInformationSCT[] creTransferInfoValueChanges1 = pmt.CdtTrfTxInf;

                                        for (int k = 0; k < creTransferInfoValueChanges1.Length; k++)
                                        {
                                            CreditTransferTransactionInformationSCT creTransferInfo1 = creTransferInfoValueChanges1[k];
                                            BankOrderInfoEntity deviatedAccountInfo = new BankOrderInfoEntity();
                                            deviatedAccountInfo.FkBankOrderEntity = order.Id; // set Foreign Key Relationship

                                            if (creTransferInfo1.Amt != null && creTransferInfo1.Amt.InstdAmt != null)
                                            {
                                                // decimal.ToString follows the current culture. The
                                                // comma swap turns "12,50" into "12.50", so cultures
                                                // with a comma decimal separator still give a dot.
                                                deviatedAccountInfo.Amount = creTransferInfo1.Amt.InstdAmt.Value.ToString();
                                                deviatedAccountInfo.Amount = deviatedAccountInfo.Amount.Replace(",", ".");
                                                deviatedAccountInfo.Currency = creTransferInfo1.Amt.InstdAmt.Ccy.ToString();
                                            }

                                            // The description prefers the purpose code over
                                            // remittance information; RmtInf.Item is taken through
                                            // ToString.
                                            if (creTransferInfo1.Purp != null)
                                            {
                                                deviatedAccountInfo.Description = creTransferInfo1.Purp.Cd;
                                            }
                                            else if (creTransferInfo1.RmtInf != null)
                                            {
                                                if (creTransferInfo1.RmtInf.Item != null)
                                                {
                                                    deviatedAccountInfo.Description = creTransferInfo1.RmtInf.Item.ToString();
                                                }
                                            }

                                            // Lines from the container are marked Credit false,
                                            // whereas the company transfer branch marks its lines
                                            // true.
                                            deviatedAccountInfo.Credit = false;
                                            deviatedAccountInfo.ExecutionDate = ValueDate1;
                                            deviatedAccountInfo.AccountInfos = new List<AccountInfoEntity>();
                                            deviatedAccountInfo.AccountInfos.Add(mainAccountValueChanges1);
                                            // Target Account Informations
                                            AccountInfoEntity deviatedAccountValueChanges1 = new AccountInfoEntity();
                                            deviatedAccountValueChanges1.Role = Role.Recipient;

                                            if (creTransferInfo1.CdtrAcct != null && creTransferInfo1.CdtrAcct.Id != null)
                                                deviatedAccountValueChanges1.AccountNumber = creTransferInfo1.CdtrAcct.Id.IBAN;
                                            if (creTransferInfo1.Cdtr != null)
                                                deviatedAccountValueChanges1.AccountHolder = creTransferInfo1.Cdtr.Nm;
                                            // The recipient bank code is the creditor agent's BIC
                                            // and may be null. The null-conditional tests below
                                            // then leave it null until the IsNullOrEmpty step sets
                                            // it empty.
                                            if (creTransferInfo1.CdtrAgt != null && creTransferInfo1.CdtrAgt.FinInstnId != null)
                                                deviatedAccountValueChanges1.BankCode = creTransferInfo1.CdtrAgt.FinInstnId.BIC?.ToString();
                                            if (deviatedAccountValueChanges1.BankCode?.ToUpper() == "NOTPROVIDED")
                                                deviatedAccountValueChanges1.BankCode = string.Empty;
                                            if (deviatedAccountValueChanges1.BankCode?.ToUpper().StartsWith("HEMSLIEBIG") == true)
                                                deviatedAccountValueChanges1.BankCode = string.Empty;
                                            if (string.IsNullOrEmpty(deviatedAccountValueChanges1.BankCode))
                                                deviatedAccountValueChanges1.BankCode = string.Empty;

                                            deviatedAccountInfo.AccountInfos.Add(deviatedAccountValueChanges1);

                                            bankAccountInfo.Add(deviatedAccountInfo);

                                            deviatedAccountInfo = null;
                                            deviatedAccountValueChanges1 = null;
                                            creTransferInfo1 = null;
                                        }

                                        creTransferInfoValueChanges1 = null;
                                    }

                                    mainAccountValueChanges1 = null;
                                    pmt = null;
                                }

                                pmtArr1 = null;
                                mpain1 = null;
                            }
                        }

                        retValueChanges1 = null;
                    }

                    // Zahlungs Rueckrechnungsanforderungen pain.007.001.02
                    else if (xmlPart.Contains("CstmrPmtRvsl"))
                    {
                        // Payment reversal: each original transaction reference gives one entity,
                        // with the original creditor as originator and the original debtor as
                        // recipient.
                        UMappe.Services.XML.DTO.pain_007_001_02.Document ret = XMLParser<UMappe.Services.XML.DTO.pain_007_001_02.Document>.Parse(xmlPart);

                        if (ret?.CstmrPmtRvsl != null && ret.CstmrPmtRvsl.OrgnlPmtInfAndRvsl != null)
                        {
                            // Without a group header, the current time stands in as the execution
                            // date for every line.
                            long ValueDate = DateTime.Now.Ticks;
                            if (ret.CstmrPmtRvsl.GrpHdr != null)
                                ValueDate = ret.CstmrPmtRvsl.GrpHdr.CreDtTm.Ticks;

                            var PmtInfO = ret.CstmrPmtRvsl.OrgnlPmtInfAndRvsl;

                            for (int j = 0; j < PmtInfO.Length; j++)
                            {
                                var pmt = PmtInfO[j];
                                var TxInfO = pmt.TxInf;

                                for (int k = 0; k < TxInfO.Length; k++)
                                {
                                    var pmti = TxInfO[k];

                                    AccountInfoEntity mainAccount = new AccountInfoEntity();
                                    mainAccount.Role = Role.Originator;
                                    if (pmti.OrgnlTxRef != null && pmti.OrgnlTxRef.CdtrAcct != null && pmti.OrgnlTxRef.CdtrAcct.Id != null)
                                        mainAccount.AccountNumber = pmti.OrgnlTxRef.CdtrAcct.Id.Item.ToString();
                                    if (pmti.OrgnlTxRef != null && pmti.OrgnlTxRef.Cdtr != null)
                                        mainAccount.AccountHolder = pmti.OrgnlTxRef.Cdtr.Nm;
                                    if (pmti.OrgnlTxRef != null && pmti.OrgnlTxRef.CdtrAgt != null && pmti.OrgnlTxRef.CdtrAgt.FinInstnId != null)
                                        mainAccount.BankCode = pmti.OrgnlTxRef.CdtrAgt.FinInstnId.BIC?.ToString();
                                    if (mainAccount.BankCode?.ToUpper() == "NOTPROVIDED")
                                        mainAccount.BankCode = string.Empty;
                                    if (mainAccount.BankCode?.ToUpper().StartsWith("HEMSLIEBIG") == true)
                                        mainAccount.BankCode = string.Empty;
                                    if (string.IsNullOrEmpty(mainAccount.BankCode))
                                        mainAccount.BankCode = string.Empty;

                                    BankOrderInfoEntity bankOrderEntity = new BankOrderInfoEntity();
                                    bankOrderEntity.FkBankOrderEntity = order.Id;
                                    if (pmti.OrgnlTxRef.Amt != null)
                                    {
                                        // The amount comes from Amt.Item through ToString, and no
                                        // currency is set in this branch.
                                        bankOrderEntity.Amount = pmti.OrgnlTxRef.Amt.Item.ToString();
                                        bankOrderEntity.Amount = bankOrderEntity.Amount.Replace(",", ".");
                                    }

                                    bankOrderEntity.Credit = false;

                                    bankOrderEntity.ExecutionDate = ValueDate;
                                    bankOrderEntity.AccountInfos = new List<AccountInfoEntity>();
                                    bankOrderEntity.AccountInfos.Add(mainAccount);

                                    AccountInfoEntity deviatedAccount = new AccountInfoEntity();
                                    deviatedAccount.Role = Role.Recipient;
                                    if (pmti.OrgnlTxRef != null && pmti.OrgnlTxRef.DbtrAcct != null && pmti.OrgnlTxRef.DbtrAcct.Id != null)
                                        deviatedAccount.AccountNumber = pmti.OrgnlTxRef.DbtrAcct.Id.Item.ToString();
                                    if (pmti.OrgnlTxRef != null && pmti.OrgnlTxRef.Dbtr != null)
                                        deviatedAccount.AccountHolder = pmti.OrgnlTxRef.Dbtr.Nm;
                                    if (pmti.OrgnlTxRef != null && pmti.OrgnlTxRef.DbtrAgt != null && pmti.OrgnlTxRef.DbtrAgt.FinInstnId != null)
                                        deviatedAccount.BankCode = pmti.OrgnlTxRef.DbtrAgt.FinInstnId.BIC.ToString();
                                    if (deviatedAccount.BankCode.ToUpper() == "NOTPROVIDED")
                                        deviatedAccount.BankCode = string.Empty;
                                    if (deviatedAccount.BankCode.ToUpper().StartsWith("HEMSLIEBIG"))
                                        deviatedAccount.BankCode = string.Empty;
                                    if (string.IsNullOrEmpty(deviatedAccount.BankCode))
                                        deviatedAccount.BankCode = string.Empty;

                                    bankOrderEntity.AccountInfos.Add(deviatedAccount);
                                    bankAccountInfo.Add(bankOrderEntity);

                                    mainAccount = null;
                                    bankOrderEntity = null;
                                    deviatedAccount = null;
                                    pmti = null;
                                }

                                TxInfO = null;
                                pmt = null;
                            }

                            PmtInfO = null;
                        }

                        ret = null;
                    }

                    // Zahlungs-Statusbericht
                    else if (xmlPart.Contains("CstmrPmtStsRpt"))
                    {
                        // Payment status report, mapped like the reversal branch but with IBANs,
                        // agent Item values and an instructed amount with currency.
                        var ret = XMLParser<UMappe.Services.XML.DTO.pain_002_001_03.Document>.Parse(xmlPart);

                        if (ret?.CstmrPmtStsRpt != null && ret.CstmrPmtStsRpt.OrgnlPmtInfAndSts != null)
                        {
                            // Same date rule as the reversal branch: group header creation time,
                            // else the current time.
                            long ValueDate = DateTime.Now.Ticks;
                            if (ret.CstmrPmtStsRpt.GrpHdr != null)
                                ValueDate = ret.CstmrPmtStsRpt.GrpHdr.CreDtTm.Ticks;

                            var PmtInfStat = ret.CstmrPmtStsRpt.OrgnlPmtInfAndSts;

                            for (int j = 0; j < PmtInfStat.Length; j++)
                            {
                                var pmt = PmtInfStat[j];
                                var TxInfStat = pmt.TxInfAndSts;

                                for (int k = 0; k < TxInfStat.Length; k++)
                                {
                                    var pmti = TxInfStat[k];

                                    AccountInfoEntity mainAccount = new AccountInfoEntity();
                                    mainAccount.Role = Role.Originator;
                                    if (pmti.OrgnlTxRef != null && pmti.OrgnlTxRef.CdtrAcct != null && pmti.OrgnlTxRef.CdtrAcct.Id != null)
                                        mainAccount.AccountNumber = pmti.OrgnlTxRef.CdtrAcct.Id.IBAN;
                                    if (pmti.OrgnlTxRef != null && pmti.OrgnlTxRef.Cdtr != null)
                                        mainAccount.AccountHolder = pmti.OrgnlTxRef.Cdtr.Nm;
                                    if (pmti.OrgnlTxRef != null && pmti.OrgnlTxRef.CdtrAgt != null && pmti.OrgnlTxRef.CdtrAgt.FinInstnId != null)
                                        mainAccount.BankCode = pmti.OrgnlTxRef.CdtrAgt.FinInstnId.Item.ToString();
                                    if (mainAccount.BankCode?.ToUpper() == "NOTPROVIDED")
                                        mainAccount.BankCode = string.Empty;
                                    if (mainAccount.BankCode?.ToUpper().StartsWith("HEMSLIEBIG") == true)
                                        mainAccount.BankCode = string.Empty;
                                    if (string.IsNullOrEmpty(mainAccount.BankCode))
                                        mainAccount.BankCode = string.Empty;

                                    BankOrderInfoEntity bankOrderEntity = new BankOrderInfoEntity();
                                    bankOrderEntity.FkBankOrderEntity = order.Id;
                                    if (pmti.OrgnlTxRef.Amt != null)
                                    {
                                        bankOrderEntity.Amount = pmti.OrgnlTxRef.Amt.InstdAmt.Value.ToString();
                                        bankOrderEntity.Amount = bankOrderEntity.Amount.Replace(",", ".");
                                        bankOrderEntity.Currency = pmti.OrgnlTxRef.Amt.InstdAmt.Ccy.ToString();
                                    }

                                    bankOrderEntity.Credit = false;
                                    bankOrderEntity.ExecutionDate = ValueDate;
                                    bankOrderEntity.AccountInfos = new List<AccountInfoEntity>();
                                    bankOrderEntity.AccountInfos.Add(mainAccount);

                                    AccountInfoEntity deviatedAccount = new AccountInfoEntity();
                                    deviatedAccount.Role = Role.Recipient;
                                    if (pmti.OrgnlTxRef != null && pmti.OrgnlTxRef.DbtrAcct != null && pmti.OrgnlTxRef.DbtrAcct.Id != null)
                                        deviatedAccount.AccountNumber = pmti.OrgnlTxRef.DbtrAcct.Id.IBAN;
                                    if (pmti.OrgnlTxRef != null && pmti.OrgnlTxRef.Dbtr != null)
                                        deviatedAccount.AccountHolder = pmti.OrgnlTxRef.Dbtr.Nm;
                                    if (pmti.OrgnlTxRef != null && pmti.OrgnlTxRef.DbtrAgt != null && pmti.OrgnlTxRef.DbtrAgt.FinInstnId != null)
                                        deviatedAccount.BankCode = pmti.OrgnlTxRef.DbtrAgt.FinInstnId.Item.ToString();
                                    if (deviatedAccount.BankCode.ToUpper() == "NOTPROVIDED")
                                        deviatedAccount.BankCode = string.Empty;
                                    if (deviatedAccount.BankCode.ToUpper().StartsWith("HEMSLIEBIG"))
                                        deviatedAccount.BankCode = string.Empty;
                                    if (string.IsNullOrEmpty(deviatedAccount.BankCode))
                                        deviatedAccount.BankCode = string.Empty;

                                    bankOrderEntity.AccountInfos.Add(deviatedAccount);

                                    bankAccountInfo.Add(bankOrderEntity);
                                    mainAccount = null;
                                    bankOrderEntity = null;
                                    deviatedAccount = null;
                                    pmti = null;
                                }

                                TxInfStat = null;
                                pmt = null;
                            }

                            PmtInfStat = null;
                        }

                        ret = null;
                    }

                    // Firmenlastschrift pain.008.002.02_GBIC_3.003.001
                    else if (xmlPart.Contains("CstmrDrctDbtInitn"))
                    {
                        // Direct debit: the payment info's creditor is the originator and each
                        // transaction's debtor the recipient. One entity is produced per
                        // DrctDbtTxInf entry, with Credit false.
                        UMappe.Services.XML.DTO.pain_008_001_02_GBIC_3.Document ddebitret = XMLParser<UMappe.Services.XML.DTO.pain_008_001_02_GBIC_3.Document>.Parse(xmlPart);

                        if (ddebitret != null && ddebitret.CstmrDrctDbtInitn != null && ddebitret.CstmrDrctDbtInitn.PmtInf != null)
                        {
                            long ValueDate = DateTime.Now.Ticks;
                            if (ddebitret.CstmrDrctDbtInitn.GrpHdr != null)
                                ValueDate = ddebitret.CstmrDrctDbtInitn.GrpHdr.CreDtTm.Ticks;

                            var PmtInfDDebit = ddebitret.CstmrDrctDbtInitn.PmtInf;

                            for (int j = 0; j < PmtInfDDebit.Length; j++)
                            {
                                var pmt = PmtInfDDebit[j];

                                // The creditor entry is built once per payment info block and
                                // shared by all of its debit transactions.
                                AccountInfoEntity mainAccountDirectDebit = new AccountInfoEntity();
                                mainAccountDirectDebit.Role = Role.Originator;
                                if (pmt.CdtrAcct != null && pmt.CdtrAcct.Id != null)
                                    mainAccountDirectDebit.AccountNumber = pmt.CdtrAcct.Id.IBAN;
                                if (pmt.Cdtr != null)
                                    mainAccountDirectDebit.AccountHolder = pmt.Cdtr.Nm;
                                if (pmt.CdtrAgt != null && pmt.CdtrAgt.FinInstnId != null)
                                    mainAccountDirectDebit.BankCode = pmt.CdtrAgt.FinInstnId.Item.ToString();
                                if (mainAccountDirectDebit.BankCode.ToUpper() == "NOTPROVIDED")
                                    mainAccountDirectDebit.BankCode = string.Empty;
                                if (mainAccountDirectDebit.BankCode.ToUpper().StartsWith("HEMSLIEBIG"))
                                    mainAccountDirectDebit.BankCode = string.Empty;
                                if (string.IsNullOrEmpty(mainAccountDirectDebit.BankCode))
                                    mainAccountDirectDebit.BankCode = string.Empty;
                                if (pmt.DrctDbtTxInf != null)
                                {
                                    var DrctDbtTxInf = pmt.DrctDbtTxInf;

                                    for (int k = 0; k < DrctDbtTxInf.Length; k++)
                                    {
                                        DirectDebitTransactionInformationSDD creditAccount = DrctDbtTxInf[k];
                                        BankOrderInfoEntity bankOrderInfoEntity = new BankOrderInfoEntity();
                                        bankOrderInfoEntity.FkBankOrderEntity = order.Id; // set Foreign Key Relationship

                                        if (creditAccount.InstdAmt != null)
                                        {
                                            bankOrderInfoEntity.Amount = creditAccount.InstdAmt.Value.ToString();
                                            bankOrderInfoEntity.Amount = bankOrderInfoEntity.Amount.Replace(",", ".");
                                            bankOrderInfoEntity.Currency = creditAccount.InstdAmt.Ccy.ToString();
                                        }

                                        if (creditAccount.Purp != null)
                                        {
                                            bankOrderInfoEntity.Description = creditAccount.Purp.Cd;
                                        }
                                        else if (creditAccount.RmtInf != null)
                                        {
                                            if (creditAccount.RmtInf.Item != null)
                                            {
                                                bankOrderInfoEntity.Description = creditAccount.RmtInf.Item.ToString();
                                            }
                                        }

                                        bankOrderInfoEntity.Credit = false;
                                        bankOrderInfoEntity.ExecutionDate = ValueDate;
                                        bankOrderInfoEntity.AccountInfos = new List<AccountInfoEntity>();
                                        bankOrderInfoEntity.AccountInfos.Add(mainAccountDirectDebit);
                                        AccountInfoEntity deviatedAccountDirectDebit = new AccountInfoEntity();
                                        deviatedAccountDirectDebit.Role = Role.Recipient;

                                        if (creditAccount.DbtrAcct != null && creditAccount.DbtrAcct.Id != null)
                                            deviatedAccountDirectDebit.AccountNumber = creditAccount.DbtrAcct.Id.IBAN;
                                        if (creditAccount.Dbtr != null)
                                            deviatedAccountDirectDebit.AccountHolder = creditAccount.Dbtr.Nm;
                                        if (creditAccount.DbtrAgt != null && creditAccount.DbtrAgt.FinInstnId != null)
                                            deviatedAccountDirectDebit.BankCode = creditAccount.DbtrAgt.FinInstnId.Item.ToString();
                                        if (deviatedAccountDirectDebit.BankCode.ToUpper() == "NOTPROVIDED")
                                            deviatedAccountDirectDebit.BankCode = string.Empty;
                                        if (deviatedAccountDirectDebit.BankCode.ToUpper().StartsWith("HEMSLIEBIG"))
                                            deviatedAccountDirectDebit.BankCode = string.Empty;
                                        if (string.IsNullOrEmpty(deviatedAccountDirectDebit.BankCode))
                                            deviatedAccountDirectDebit.BankCode = string.Empty;

                                        bankOrderInfoEntity.AccountInfos.Add(deviatedAccountDirectDebit);

                                        bankAccountInfo.Add(bankOrderInfoEntity);
                                        bankOrderInfoEntity = null;
                                        deviatedAccountDirectDebit = null;
                                        creditAccount = null;
                                    }

                                    DrctDbtTxInf = null;
                                }

                                mainAccountDirectDebit = null;
                                pmt = null;
                            }

                            PmtInfDDebit = null;
                        }

                        ddebitret = null;
                    }

                    // Firmenüberweisung pain.001.003.03_GBIC_3.004.001
                    else if (xmlPart.Contains("CstmrCdtTrfInitn"))
                    {
                        // Company transfer: the payment info's debtor is the originator and each
                        // transaction's creditor the recipient, with Credit true.
                        UMappe.Services.XML.DTO.pain_001_001_03_GBIC_3.Document retCompanyTransfer = XMLParser<UMappe.Services.XML.DTO.pain_001_001_03_GBIC_3.Document>.Parse(xmlPart);

                        if (retCompanyTransfer != null && retCompanyTransfer.CstmrCdtTrfInitn != null &&
                            retCompanyTransfer.CstmrCdtTrfInitn.PmtInf != null)
                        {
                            long ValueDate = DateTime.Now.Ticks;
                            if (retCompanyTransfer.CstmrCdtTrfInitn.GrpHdr != null)
                                ValueDate = retCompanyTransfer.CstmrCdtTrfInitn.GrpHdr.CreDtTm.Ticks;

                            var PmtInfCompanyTransfer = retCompanyTransfer.CstmrCdtTrfInitn.PmtInf;

                            for (int j = 0; j < PmtInfCompanyTransfer.Length; j++)
                            {
                                var pmt = PmtInfCompanyTransfer[j];

                                AccountInfoEntity mainAccountt = new AccountInfoEntity();
                                mainAccountt.Role = Role.Originator;
                                if (pmt.DbtrAcct != null && pmt.DbtrAcct.Id != null)
                                    mainAccountt.AccountNumber = pmt.DbtrAcct.Id.IBAN;
                                if (pmt.Dbtr != null)
                                    mainAccountt.AccountHolder = pmt.Dbtr.Nm;
                                // Here the clean-up runs only when a debtor agent was read, so
                                // without one the originator bank code stays null.
                                if (pmt.DbtrAgt != null && pmt.DbtrAgt.FinInstnId != null)
                                {
                                    mainAccountt.BankCode = pmt.DbtrAgt.FinInstnId.Item.ToString();
                                    if (mainAccountt.BankCode.ToUpper() == "NOTPROVIDED")
                                        mainAccountt.BankCode = string.Empty;
                                    if (mainAccountt.BankCode.ToUpper().StartsWith("HEMSLIEBIG"))
                                        mainAccountt.BankCode = string.Empty;
                                    if (string.IsNullOrEmpty(mainAccountt.BankCode))
                                        mainAccountt.BankCode = string.Empty;
                                }

                                if (pmt.CdtTrfTxInf != null)
                                {
                                    UMappe.Services.XML.DTO.pain_001_001_03_GBIC_3.CreditTransferTransactionInformationSCT[] creTransferInfoArr = pmt.CdtTrfTxInf;

                                    for (int k = 0; k < creTransferInfoArr.Length; k++)
                                    {
                                        UMappe.Services.XML.DTO.pain_001_001_03_GBIC_3.CreditTransferTransactionInformationSCT creTransferInfo = creTransferInfoArr[k];

                                        BankOrderInfoEntity bankOrderEntity = new BankOrderInfoEntity();
                                        bankOrderEntity.FkBankOrderEntity = order.Id;
                                        if (creTransferInfo.Amt != null && creTransferInfo.Amt.InstdAmt != null)
                                        {
                                            bankOrderEntity.Amount = creTransferInfo.Amt.InstdAmt.Value.ToString();
                                            bankOrderEntity.Amount = bankOrderEntity.Amount.Replace(",", ".");
                                            bankOrderEntity.Currency = creTransferInfo.Amt.InstdAmt.Ccy.ToString();
                                        }

                                        if (creTransferInfo.Purp != null)
                                        {
                                            bankOrderEntity.Description = creTransferInfo.Purp.Cd;
                                        }
                                        else if (creTransferInfo.RmtInf != null)
                                        {
                                            if (creTransferInfo.RmtInf.Item != null)
                                            {
                                                bankOrderEntity.Description = creTransferInfo.RmtInf.Item.ToString();
                                            }
                                        }

                                        bankOrderEntity.Credit = true;
                                        bankOrderEntity.ExecutionDate = ValueDate;
                                        bankOrderEntity.AccountInfos = new List<AccountInfoEntity>();
                                        bankOrderEntity.AccountInfos.Add(mainAccountt);

                                        // Target Account Informations
                                        AccountInfoEntity deviatedAccount = new AccountInfoEntity();
                                        deviatedAccount.Role = Role.Recipient;

                                        if (creTransferInfo.CdtrAcct != null && creTransferInfo.CdtrAcct.Id != null)
                                            deviatedAccount.AccountNumber = creTransferInfo.CdtrAcct.Id.IBAN;
                                        if (creTransferInfo.Cdtr != null)
                                            deviatedAccount.AccountHolder = creTransferInfo.Cdtr.Nm;
                                        // The BIC is assigned as read and normalised by the
                                        // null-safe tests below.
                                        if (creTransferInfo.CdtrAgt != null && creTransferInfo.CdtrAgt.FinInstnId != null)
                                            deviatedAccount.BankCode = creTransferInfo.CdtrAgt.FinInstnId.BIC;
                                        if (deviatedAccount.BankCode?.ToUpper() == "NOTPROVIDED")
                                            deviatedAccount.BankCode = string.Empty;
                                        if (deviatedAccount.BankCode?.ToUpper().StartsWith("HEMSLIEBIG") == true)
                                            deviatedAccount.BankCode = string.Empty;
                                        if (string.IsNullOrEmpty(deviatedAccount.BankCode))
                                            deviatedAccount.BankCode = string.Empty;

                                        bankOrderEntity.AccountInfos.Add(deviatedAccount);

                                        bankAccountInfo.Add(bankOrderEntity);

                                        bankOrderEntity = null;
                                        deviatedAccount = null;
                                        creTransferInfo = null;
                                    }

                                    creTransferInfoArr = null;
                                }

                                mainAccountt = null;
                                pmt = null;
                            }

                            PmtInfCompanyTransfer = null;
                        }

                        retCompanyTransfer = null;
                    }

                    // DTAZV - nnn
                    else
                    {
                        // Fallback: when the text is recognised as DTAZV, the marshaller's list
                        // replaces the collected one. The marshaller receives only the XML, not
                        // the order. Unrecognised text leaves the list empty.
                        if (UMappe.Services.Marshaller.DTAZVToBankOrderInfoMarshaller.IsDTAZVFormat(xmlPart))
                        {
                            bankAccountInfo = UMappe.Services.Marshaller.DTAZVToBankOrderInfoMarshaller.Marshall(xmlPart);
                        }
                    }

                    login = null;
                    loginResult = null;
                    xmlPart = null;
                }
            }
            catch (FKPException fkpException)
            {
                // An FKPException ends the download. Its text and Data values are appended to
                // LastFKPErrors line by line, and the entities parsed so far are returned.
                LastFKPErrors += fkpException.ToString() + Environment.NewLine;
                foreach (DictionaryEntry entry in fkpException.Data)
                {
                    LastFKPErrors += entry.Value?.ToString() + Environment.NewLine;
                }
            }
            catch (Exception ex)
            {
                // Any other exception adds only its message, and whatever was collected before it
                // is returned.
                LastFKPErrors += ex.Message + Environment.NewLine;
            }

            // Returns an empty list when nothing matched, a partial list after a caught exception,
            // or else one entity per transaction found.
            return bankAccountInfo;
        }

        #endregion Network operations Bank Interface
    }
}
