/*
 * Imports signing accounts either from paged, password-encrypted segments or from FKP import data,
 * and reports the outcome as a list of failure codes plus a count. For segment imports, the caller
 * adds segments with AddSegment, enters passwords through the Set methods, then calls Validate or
 * Save; these run segment checks, decryption, deserialization and account checks in stages and
 * stop at the first stage that fails. For FKP imports, SetFKPImportData is followed by the
 * password setters and StoreFKP. StoreFKP builds or updates local accounts, saves the new ones,
 * then sends user and bank keys to the EBICS and FKP servers. All state lives in instance fields
 * between calls, and Reset clears most of it.
 */
namespace UMappe.Services.AccountImporter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using UMappe.Entities;
    using UMappe.Helpers;
    using UMappe.Models;
    using UMappe.Services.AccountCreator;
    using UMappe.Services.EbicsTransaction;
    using UMappe.Services.FKP;
    using UMappe.Services.FKP.Models;
    using UMappe.Services.Provider;
    using UMappe.Services.Security;
    using UMappe.Services.Security.SecureVaultStorage;

    /// <summary>
    /// This class handles the importing of data.
    /// </summary>
    public class AccountImporter : IAccountImporter
    {
        /// <summary>Provides access to <see cref="AccountEntity"/> and <see cref="Key"/>.</summary>
        private readonly IAccountProvider accountProvider;

        /// <summary>Authenticates the user password.</summary>
        private readonly IAuthenticator authenticator;

        /// <summary>Handles different EBICS procedures.</summary>
        private readonly IEbicsTransactionManager ebicsTransactionManager;

        /// <summary>Handles different FKP procedures.</summary>
        private readonly IFKPConnectionManager fkpConnectionManager;

        /// <summary>Provides access to the encrypted SecureStorage settings.</summary>
        private readonly IUMappeSecureStorage umappeStorage;

        /// <summary>List of imported and decrypted <see cref="AccountSegment"/>s.</summary>
        private List<AccountSegment> accountSegments;

        /// <summary>The import password.</summary>
        private string importPassword;

        /// <summary>The UMappe password.</summary>
        private string umappePassword;

        /// <summary>The derived signingPasswordKey.</summary>
        private DerivedKey signingPasswordKey;

        /// <summary>The derived authenticationPasswordKey.</summary>
        private DerivedKey authenticationPasswordKey;

        /// <summary>True if the authenticationPasswordKey was set correctly.</summary>
        private bool authenticationPasswordSet;

        /// <summary>Indicates whether the signingPasswordKey was set correctly.</summary>
        private bool signingPasswordSet;

        /// <summary>Indicates whether the bank keys of an imported FKP account are already confirmed by the user.</summary>
        private bool allBankKeysConfirmed;

        /// <summary>The FKP import data.</summary>
        private FKPImportData fKPImportData;

        /// <summary>The FKP <see cref="AccountEntity"/>s that already existed locally before the import.</summary>
        private List<AccountEntity> preExistingFKPAccounts = new List<AccountEntity>();

        /// <summary>The <see cref="ImportType"/>.</summary>
        private ImportType currentImportType;

        /// <summary>
        /// An instance of the AccountImporter which handles the importing of an umap 1.2 file.
        /// </summary>
        /// <param name="accountProvider">An instance of the <see cref="AccountProvider"/> to fetch <see cref="AccountEntity"/>s and <see cref="Key"/>s from the DB.</param>
        /// <param name="authenticator">An instance of the <see cref="Authenticator"/> to set and compare the signingPasswords.</param>
        /// <param name="ebicsTransactionManager">An instance of the <see cref="EbicsTransactionManager"/> to manage Ebics procedures.</param>
        /// <param name="fkpConnectionManager">An instance of the <see cref="FkpConnectionManager"/> to manage FKP procedures.</param>
        /// <param name="secureStorage">An instance of the <see cref="UMappeSecureStorage"/> to save the FKP settings.</param>
        public AccountImporter(
            IAccountProvider accountProvider,
            IAuthenticator authenticator,
            IEbicsTransactionManager ebicsTransactionManager,
            IFKPConnectionManager fkpConnectionManager,
            IUMappeSecureStorage secureStorage)
        {
            // The injected services are kept for the lifetime of the importer; no other method
            // replaces them.
            this.accountProvider = accountProvider;
            this.authenticator = authenticator;
            this.ebicsTransactionManager = ebicsTransactionManager;
            this.fkpConnectionManager = fkpConnectionManager;
            this.umappeStorage = secureStorage;
            // Reset starts the importer in a defined state: no segments, no passwords confirmed
            // and ImportType.Unknown.
            Reset();
        }

        /// <summary>
        /// Gets the current <see cref="ImportType"/>.
        /// </summary>
        public ImportType CurrentImportType { get => currentImportType; private set => currentImportType = value; }

        /// <summary>
        /// Resets the AccountImporter
        /// </summary>
        public void Reset()
        {
            // New empty DerivedKey instances replace any keys derived in an earlier session. These
            // are overwritten again when the password setters run.
            signingPasswordKey = new DerivedKey();
            authenticationPasswordKey = new DerivedKey();
            importPassword = string.Empty;
            accountSegments = new List<AccountSegment>();
            fKPImportData = null;
            // Unknown stays in place until AddSegment or SetFKPImportData picks a concrete type.
            CurrentImportType = ImportType.Unknown;

            // Clearing both flags forces the user to re-enter both passwords after a reset;
            // otherwise ValidatePasswords reports a mismatch for each password.
            authenticationPasswordSet = false;
            signingPasswordSet = false;
            allBankKeysConfirmed = false;
        }

        /// <summary>
        /// Adds a new segment to the import process.
        /// </summary>
        /// <param name="segment">The string representation of the <see cref="AccountSegment"/>.</param>
        /// <returns>A <see cref="SegmentAddingResult"/> that contains information, whether all required <see cref="AccountSegment"/>s have been added.</returns>
        public SegmentAddingResult AddSegment(string segment)
        {
            // The marshaller turns the scanned string into a segment object. A null result means
            // the string could not be read as a segment.
            AccountSegment accountSegment = AccountSegmentMarshaller.Marshall(segment);

            if (accountSegment == null)
            {
                // The -1 values tell the caller that no page count is known for an unreadable
                // segment. Nothing is added to the list.
                return new SegmentAddingResult(false, -1, -1);
            }

            // Segments are keyed by page number, so scanning the same page twice keeps only the
            // first copy. For example, adding pages 1, 2 and 2 leaves a count of 2.
            if (this.accountSegments.FirstOrDefault(e => e.CurrentPageNumber == accountSegment.CurrentPageNumber) == null)
            {
                this.accountSegments.Add(accountSegment);
            }

            // The type is set from the version of the segment just added, so the most recently
            // added segment decides between Export and SFirm. The type only matters later for
            // license and FKP settings handling and for the import-password check.
            if (string.Equals(accountSegment.Version, Constants.Umap1_2))
            {
                this.CurrentImportType = ImportType.Export;
            }
            else
            {
                this.CurrentImportType = ImportType.SFirm;
            }

            // The result reports progress as the distinct pages collected against the page total
            // carried by this segment. For example, 2 collected of 3 means one page is still
            // needed.
            return new SegmentAddingResult(true, this.accountSegments.Count, accountSegment.NumberOfPages);
        }

        /// <summary>
        /// Sets the FKP import data.
        /// </summary>
        /// <param name="data">The FKP data.</param>
        public void SetFKPImportData(FKPImportData data)
        {
            // Selecting FKP makes ValidatePasswords skip the import-password check. A later
            // AddSegment call would switch the type back.
            this.CurrentImportType = ImportType.FKP;
            this.fKPImportData = data;
        }

        /// <summary>
        /// Sets the <see cref="signingPasswordKey"/>.
        /// </summary>
        /// <param name="password">The signingPassword entered by user.</param>
        public void SetSigningPassword(string password)
        {
            // Authenticate returns a bool and assigns the out key, so signingPasswordKey is
            // replaced on every call. Only the bool decides whether later steps accept the
            // password.
            this.signingPasswordSet = this.authenticator.Authenticate(password, KeyType.SignaturePasswordKey, out this.signingPasswordKey);
        }

        /// <summary>
        /// Sets the <see cref="authenticationPasswordKey"/>.
        /// </summary>
        /// <param name="password">The authenticationPassword entered by user.</param>
        public void SetAuthenticationPassword(string password)
        {
            // The authentication key derived here is later passed to the account provider when FKP
            // accounts are read and saved.
            this.authenticationPasswordSet = this.authenticator.Authenticate(password, KeyType.AuthenticationPasswordKey, out this.authenticationPasswordKey);

            if (this.authenticationPasswordSet)
            {
                // The plain password is kept only after a successful check. StoreFKPAccounts needs
                // it to fetch missing public bank keys.
                this.umappePassword = password;
            }
        }

        /// <summary>
        /// Sets the <see cref="importPassword"/>.
        /// </summary>
        /// <param name="password">The importPassword entered by user.</param>
        public void SetImportPassword(string password)
        {
            // No check is made here; an empty value is reported later by ValidatePasswords for
            // non-FKP imports.
            this.importPassword = password;
        }

        /// <summary>
        /// Save all contained Accounts after successful decryption and validation.
        /// </summary>
        /// <returns>The result of the saving procedure.</returns>
        public AccountImporterResult Save()
        {
            // Save runs the same pipeline as Validate, but also inserts the accounts and applies
            // the license and FKP settings.
            return this.SaveOrValidateAccounts(false);
        }

        /// <summary>
        /// Validates all contained Accounts after successful decryption without saving them.
        /// </summary>
        /// <returns>The result of the validating procedure.</returns>
        public AccountImporterResult Validate()
        {
            // Validate goes through decryption and account checks, but never writes accounts. The
            // returned count is therefore always 0.
            return this.SaveOrValidateAccounts(true);
        }

        /// <summary>
        /// Stores the FKP accounts and delivers their keys.
        /// </summary>
        /// <returns>The result of the storing procedure.</returns>
        public async Task<AccountImporterResult> StoreFKP()
        {
            // StoreFKP runs four stages: check the data, check the passwords, create accounts and
            // insert the new ones, then send the keys to the servers. Each stage runs only if no
            // failure was recorded before it.
            var failureCodes = new List<AccountImporterFailureCode>();
            // The flag is cleared up front so the result only reflects accounts handled in this
            // call. StoreFKPAccounts sets it again when it meets a user-confirmed account.
            this.allBankKeysConfirmed = false;

            // Without SetFKPImportData there is nothing to import, so the call ends before
            // touching passwords or the database.
            if (this.fKPImportData == null)
            {
                failureCodes.Add(AccountImporterFailureCode.FKPImportDataMissing);
                return new AccountImporterResult(failureCodes);
            }

            // For FKP imports only the two password flags can fail here, because the
            // import-password check is skipped for this type.
            this.ValidatePasswords(ref failureCodes);

            // A wrong password stops the import before any account is created, because the derived
            // keys are needed to save accounts.
            if (this.ContainsAnyFailure(failureCodes, new List<AccountImporterFailureCode>() { AccountImporterFailureCode.AuthenticationPasswordMismatch, AccountImporterFailureCode.SigningPasswordMismatch }))
            {
                return new AccountImporterResult(failureCodes);
            }

            List<AccountEntity> fKPAccounts = null;

            // CreateAccounts already saves updated accounts that existed before. New accounts stay
            // in memory until InsertAccounts runs.
            this.CreateAccounts(ref failureCodes, ref fKPAccounts);

            var numberInserted = 0;
            if (failureCodes.Count == 0)
            {
                // For FKP this returns the number of all imported accounts, not only the newly
                // saved ones. StoreFKPAccounts starts counting down from that number.
                numberInserted = this.InsertAccounts(ref failureCodes, fKPAccounts);
            }

            if (failureCodes.Count == 0)
            {
                var storeFKPResult = await this.StoreFKPAccounts(fKPAccounts, numberInserted);

                failureCodes.AddRange(storeFKPResult.Item1);
                // The count from StoreFKPAccounts replaces the earlier one, after one has been
                // subtracted for each account whose sending failed.
                numberInserted = storeFKPResult.Item2;
            }

            return new AccountImporterResult(failureCodes, numberInserted, this.allBankKeysConfirmed);
        }

        /// <summary>
        /// Validates that all transferred <see cref="AccountSegment"/>s are present and adds a FailureCode to the List if not.
        /// </summary>
        /// <param name="failureCodes">List of <see cref="AccountImporterFailureCode"/> for a failure.</param>
        private void ValidateSegmentNumber(ref List<AccountImporterFailureCode> failureCodes)
        {
            // Completeness is judged by the page total of the first stored segment. For example, a
            // total of 3 with 2 segments stored fails. A count equal to or above the total passes
            // this check.
            if (this.accountSegments.Count > 0 && (this.accountSegments[0].NumberOfPages > this.accountSegments.Count))
            {
                failureCodes.Add(AccountImporterFailureCode.InsufficientSegmentsAdded);
            }
            else if (this.accountSegments.Count == 0)
            {
                // An empty list is reported as the same failure, so Save on a fresh importer stops
                // at the first stage.
                failureCodes.Add(AccountImporterFailureCode.InsufficientSegmentsAdded);
            }
        }

        /// <summary>
        /// Checks if the Password has a failure or is missing.
        /// </summary>
        /// <param name="failureCodes">List of <see cref="AccountImporterFailureCode"/> for a failure.</param>
        private void ValidatePasswords(ref List<AccountImporterFailureCode> failureCodes)
        {
            // The flag is false when SetAuthenticationPassword was never called or its check
            // failed; both cases are reported as a mismatch.
            if (!this.authenticationPasswordSet)
            {
                failureCodes.Add(AccountImporterFailureCode.AuthenticationPasswordMismatch);
            }

            if (!this.signingPasswordSet)
            {
                failureCodes.Add(AccountImporterFailureCode.SigningPasswordMismatch);
            }

            // Segment imports need the import password to decrypt the data. FKP imports carry no
            // encrypted payload, so they are exempt.
            if (this.CurrentImportType != ImportType.FKP && string.IsNullOrEmpty(this.importPassword))
            {
                failureCodes.Add(AccountImporterFailureCode.ImportPasswordInvalid);
            }
        }

        /// <summary>
        /// Validates the <see cref="AccountSegment"/>s to be complete.
        /// </summary>
        /// <param name="failureCodes">List of <see cref="AccountImporterFailureCode"/> for a failure.</param>
        private void ValidateSegments(ref List<AccountImporterFailureCode> failureCodes)
        {
            // Every segment is checked and all failures are collected. This lets the caller see
            // each problem at once, not just the first.
            foreach (var segment in this.accountSegments)
            {
                var segmentValidationFailures = AccountSegmentValidator.Validate(segment);
                failureCodes.AddRange(segmentValidationFailures);
            }
        }

        /// <summary>
        /// Create <see cref="AccountEntity"/>s from the FKP import data.
        /// </summary>
        /// <param name="failureCodes">List of <see cref="AccountImporterFailureCode"/> for a failure.</param>
        /// <param name="fKPAccounts">List of FKP <see cref="AccountEntity"/>s.</param>
        private void CreateAccounts(ref List<AccountImporterFailureCode> failureCodes, ref List<AccountEntity> fKPAccounts)
        {
            // Both lists are rebuilt on each call. The out list therefore never holds accounts
            // from an earlier run, and preExistingFKPAccounts only covers this import.
            fKPAccounts = new List<AccountEntity>();
            this.preExistingFKPAccounts = new List<AccountEntity>();
            var data = fKPImportData.Content;

            // Missing content is not a failure. An empty list goes on to InsertAccounts, which
            // then reports 0 for FKP imports.
            if (data == null || data.Accounts == null)
            {
                return;
            }

            // This account list is used only to decide whether an account already exists. It is
            // loaded once, before the loop.
            var accountEntities = this.accountProvider.GetAllAccounts();

            foreach (var segmentAccount in this.fKPImportData.Content.Accounts)
            {
                var addNotPresentOnServerAccount = false;

                // An account counts as the same account when all four context values match.
                // CustomerId maps to PartnerId and TeilnehmerId maps to UserId.
                AccountEntity accountEntity = accountEntities.Find(m => m.Context.Url == segmentAccount.Url && m.Context.HostId == segmentAccount.HostId && m.Context.PartnerId == segmentAccount.CustomerId && m.Context.UserId == segmentAccount.TeilnehmerId);

                if (accountEntity == null)
                {
                    // An unknown account is built only from the context values of the import data.
                    // It gets no database identity until InsertAccounts saves it.
                    accountEntity = new AccountEntity
                    {
                        Context = new ContextEntity
                        {
                            Url = segmentAccount.Url,
                            HostId = segmentAccount.HostId,
                            PartnerId = segmentAccount.CustomerId,
                            UserId = segmentAccount.TeilnehmerId,
                        },
                    };

                    // All three private user keys are generated locally for a new account. Later,
                    // StoreFKPAccounts reads them when it sends the user keys to the FKP server.
                    GenerateAccountKeysEnhancer.GenerateKeyAndEnhanceAccount(ref accountEntity, KeyType.PrivateUserAuthenticationKey);
                    GenerateAccountKeysEnhancer.GenerateKeyAndEnhanceAccount(ref accountEntity, KeyType.PrivateUserEncryptionKey);
                    GenerateAccountKeysEnhancer.GenerateKeyAndEnhanceAccount(ref accountEntity, KeyType.PrivateUserSignatureKey);
                }
                else
                {
                    // The matching entry is loaded again through the overload that takes both
                    // password keys, and is matched by Id. The updated entity is then saved with
                    // the same keys.
                    var existingAccountId = accountEntity.Id;
                    accountEntity = this.accountProvider.GetAllAccounts(this.authenticationPasswordKey, this.signingPasswordKey).Find(m => m.Id == existingAccountId);
                    addNotPresentOnServerAccount = true;
                    // The same object reference is added here and at the end of the loop. This
                    // lets StoreFKPAccounts recognise pre-existing accounts with Contains and
                    // avoid deleting them.
                    this.preExistingFKPAccounts.Add(accountEntity);
                }

                // These values from the import data overwrite the local values on both new and
                // existing accounts.
                accountEntity.Origin = Origin.FKP;
                accountEntity.BIC = segmentAccount.BIC;
                accountEntity.Name = segmentAccount.Name;
                accountEntity.Description = segmentAccount.Description;

                if (accountEntity.BankCodes == null)
                {
                    accountEntity.BankCodes = new List<string>();
                }

                // The bank code is appended only once, so importing the same account again does
                // not grow the list. The first entry is what StoreFKPAccounts sends as BLZ.
                if (!accountEntity.BankCodes.Contains(segmentAccount.BLZ))
                {
                    accountEntity.BankCodes.Add(segmentAccount.BLZ);
                }

                if (addNotPresentOnServerAccount)
                {
                    // Only pre-existing accounts are saved here. InsertAccounts skips them,
                    // because they already match a stored context.
                    this.accountProvider.Save(accountEntity, this.authenticationPasswordKey, this.signingPasswordKey);
                }

                fKPAccounts.Add(accountEntity);
            }
        }

        /// <summary>
        /// Inserts all imported accounts into database.
        /// </summary>
        /// <param name="failureCodes">List of <see cref="AccountImporterFailureCode"/> for a failure.</param>
        /// <param name="accounts">List of <see cref="AccountEntity"/>s.</param>
        /// <returns>Number of inserted <see cref="AccountEntity"/>s, for FKP imports the number of imported <see cref="AccountEntity"/>s.</returns>
        private int InsertAccounts(ref List<AccountImporterFailureCode> failureCodes, List<AccountEntity> accounts)
        {
            // InsertAccounts is shared by segment and FKP imports. It saves only accounts whose
            // four context values match no stored account.
            int numberInserted = 0;
            try
            {
                // The stored accounts are read once, before saving. Two accounts with the same
                // context in one import could therefore both be saved.
                var allAccounts = this.accountProvider.GetAllAccounts();
                foreach (var account in accounts)
                {
                    if (allAccounts.FindIndex(e => account.Context.HostId == e.Context.HostId
                                                   && account.Context.Url == e.Context.Url
                                                   && account.Context.PartnerId == e.Context.PartnerId
                                                   && account.Context.UserId == e.Context.UserId) == -1)
                    {
                        // The two derived password keys are passed along with each new account on
                        // save.
                        this.accountProvider.Save(account, this.authenticationPasswordKey, this.signingPasswordKey);
                        numberInserted++;
                    }
                }

                // For FKP the count covers every imported account, new or existing. For example, 3
                // accounts with 1 pre-existing gives 2 saves but a return of 3.
                if (this.CurrentImportType == ImportType.FKP && accounts != null)
                {
                    return accounts.Count;
                }

                return numberInserted;
            }
            catch
            {
                // Any exception during reading or saving is recorded as a database error. Accounts
                // saved before the exception stay stored, and the method returns 0.
                failureCodes.Add(AccountImporterFailureCode.DataBaseError);
            }

            return 0;
        }

        /// <summary>
        /// Sends the <see cref="Key"/>s of the provided FKP <see cref="AccountEntity"/>s to the servers.
        /// </summary>
        /// <param name="fKPAccounts">List of <see cref="AccountEntity"/>s.</param>
        /// <param name="numberInserted">Number of inserted <see cref="AccountEntity"/>s.</param>
        /// <returns>The failures and the number of successfully stored <see cref="AccountEntity"/>s.</returns>
        private async Task<Tuple<List<AccountImporterFailureCode>, int>> StoreFKPAccounts(List<AccountEntity> fKPAccounts, int numberInserted)
        {
            // Failures are collected in a separate list and merged by StoreFKP. The same code can
            // appear once per account.
            var failureCodes = new List<AccountImporterFailureCode>();

            try
            {
                if (fKPAccounts != null)
                {
                    foreach (var account in fKPAccounts)
                    {
                        // For each account, saveAccount records whether a sent flag changed, and
                        // sendingFailed records whether any server step failed. The second decides
                        // about count adjustment and deletion at the end.
                        var saveAccount = false;
                        var sendingFailed = false;

                        try
                        {

                        // HIA
                        if (!account.HiaHasBeenSentToBankServer)
                        {
                            // The HIA step runs only if it has not succeeded before. A repeated
                            // import therefore does not resend keys that were already accepted.
                            var sendHIAResult = await this.ebicsTransactionManager.SendPublicUserAuthCryptKeys(account);

                            if (sendHIAResult == true)
                            {
                                account.HiaHasBeenSentToBankServer = true;
                                saveAccount = true;
                            }
                            else
                            {
                                // A failed HIA does not stop the account's remaining steps. The
                                // INI and FKP key transfers are still tried.
                                failureCodes.Add(AccountImporterFailureCode.FKPSendHIAFailed);
                                sendingFailed = true;
                            }
                        }

                        // INI
                        if (!account.IniHasBeenSentToBankServer)
                        {
                            // INI follows the same pattern as HIA, with the public signature key.
                            var sendINIResult = await this.ebicsTransactionManager.SendPublicUserSignKey(account);

                            if (sendINIResult == true)
                            {
                                account.IniHasBeenSentToBankServer = true;
                                saveAccount = true;
                            }
                            else
                            {
                                failureCodes.Add(AccountImporterFailureCode.FKPSendINIFailed);
                                sendingFailed = true;
                            }
                        }

                        if (saveAccount)
                        {
                            // The account is saved only when a sent flag changed, and this save
                            // uses no password keys.
                            this.accountProvider.Save(account);
                        }

                        // SchluesselEinliefern
                        var sendFKPUserKeysParameters = await this.fkpConnectionManager.CreateBaseParametersWithDefaultValuesAsync<FKPSchluesselEinliefernParameters>();
                        {
                            sendFKPUserKeysParameters.KundenId = account.Context.PartnerId;
                            sendFKPUserKeysParameters.TeilnehmerId = account.Context.UserId;
                            // Only the first bank code is sent. CreateAccounts makes sure the list
                            // holds at least the imported BLZ.
                            sendFKPUserKeysParameters.BLZ = account.BankCodes[0];
                            sendFKPUserKeysParameters.BIC = account.BIC;
                            // The status depends on whether the user confirmed the bank keys:
                            // confirmed accounts use the own-verification status, others use
                            // automatic verification.
                            sendFKPUserKeysParameters.Status = account.BankKeysConfirmedByUser ? Constants.bankProposedOwnVerification : Constants.bankProposedAutomaticVerification;
                            sendFKPUserKeysParameters.KartenSerienNummer = Constants.BCA;
                            sendFKPUserKeysParameters.PrivateUserSignatureKey = account.GetKey(KeyType.PrivateUserSignatureKey);
                            sendFKPUserKeysParameters.PrivateUserAuthenticationKey = account.GetKey(KeyType.PrivateUserAuthenticationKey);
                            sendFKPUserKeysParameters.PrivateUserEncryptionKey = account.GetKey(KeyType.PrivateUserEncryptionKey);
                            // The one-time password and its id come from the shared import data,
                            // so every account in the import uses the same values.
                            sendFKPUserKeysParameters.OneTimePwd = fKPImportData.Content.OneTimePwd;
                            sendFKPUserKeysParameters.OtpId = fKPImportData.Content.OtpId;
                        }

                        try
                        {
                            // A result that is not successful and a thrown exception are both
                            // recorded as FKPSendUserKeysFailed.
                            var sendFKPUserKeysResult = await this.fkpConnectionManager.SchluesselEinliefernAsync(sendFKPUserKeysParameters);
                            if (!sendFKPUserKeysResult.IsSuccess)
                            {
                                failureCodes.Add(AccountImporterFailureCode.FKPSendUserKeysFailed);
                                sendingFailed = true;
                            }
                        }
                        catch (FKPException)
                        {
                            failureCodes.Add(AccountImporterFailureCode.FKPSendUserKeysFailed);
                            sendingFailed = true;
                        }
                        catch (Exception)
                        {
                            failureCodes.Add(AccountImporterFailureCode.FKPSendUserKeysFailed);
                            sendingFailed = true;
                        }

                        // Bank keys are delivered only for accounts whose bank keys the user has
                        // not confirmed.
                        if (!account.BankKeysConfirmedByUser)
                        {
                            // SchluesselEinliefernBank
                            var bankPublicKeyAuthentic = account.GetKey(KeyType.PublicBankAuthenticationKey);
                            var bankPubicKeyEncryption = account.GetKey(KeyType.PublicBankEncryptionKey);

                            // If either local public bank key is missing, the keys are fetched
                            // once with the stored UMappe password, if one was set.
                            if (bankPublicKeyAuthentic == null || bankPubicKeyEncryption == null)
                            {
                                if (!string.IsNullOrEmpty(this.umappePassword))
                                {
                                    var fetchResult = await this.ebicsTransactionManager.FetchPublicBankKeys(account, this.umappePassword);
                                    if (fetchResult == true)
                                    {
                                        // After the fetch, the keys are read from the account list
                                        // that carries no user keys, matched by Id. The in-memory
                                        // account object is not used for this.
                                        var sisterAccount = this.accountProvider.GetAllAccountsWithNoUserKeys().Find(nextAccount => nextAccount.Id == account.Id);

                                        if (sisterAccount != null)
                                        {
                                            bankPublicKeyAuthentic = sisterAccount.GetKey(KeyType.PublicBankAuthenticationKey);
                                            bankPubicKeyEncryption = sisterAccount.GetKey(KeyType.PublicBankEncryptionKey);
                                        }
                                    }
                                }
                            }

                            // The bank keys are sent only when both are now present. If not, this
                            // step is skipped without recording a failure.
                            if (bankPublicKeyAuthentic != null && bankPubicKeyEncryption != null)
                            {
                                //// Construct call parameters.
                                var sendBankKeysParameters = await this.fkpConnectionManager.CreateBaseParametersWithDefaultValuesAsync<FKPSchluesselEinliefernBankParameters>();
                                {
                                    sendBankKeysParameters.KundenId = account.Context.PartnerId;
                                    sendBankKeysParameters.TeilnehmerId = account.Context.UserId;
                                    sendBankKeysParameters.BLZ = account.BankCodes[0];
                                    sendBankKeysParameters.BIC = account.BIC;
                                    // Bank keys are always reported with the own-verification
                                    // status, unlike the user-key status above.
                                    sendBankKeysParameters.Status = Constants.bankProposedOwnVerification;
                                    sendBankKeysParameters.KartenSerienNummer = Constants.BCA;
                                    sendBankKeysParameters.PublicBankAuthenticationKey = bankPublicKeyAuthentic;
                                    sendBankKeysParameters.PublicBankEncryptionKey = bankPubicKeyEncryption;
                                }

                                //// Send.
                                try
                                {
                                    var sendBankKeysResult = await this.fkpConnectionManager.SchluesselEinliefernBankAsync(sendBankKeysParameters);
                                    if (!sendBankKeysResult.IsSuccess)
                                    {
                                        failureCodes.Add(AccountImporterFailureCode.FKPSendBankKeysFailed);
                                        sendingFailed = true;
                                    }
                                }
                                catch (FKPException)
                                {
                                    failureCodes.Add(AccountImporterFailureCode.FKPSendBankKeysFailed);
                                    sendingFailed = true;
                                }
                                catch (Exception)
                                {
                                    failureCodes.Add(AccountImporterFailureCode.FKPSendBankKeysFailed);
                                    sendingFailed = true;
                                }
                            }
                        }
                        else
                        {
                            // A single confirmed account sets the flag for the whole import, even
                            // if other accounts were not confirmed.
                            this.allBankKeysConfirmed = true;
                        }
                        }
                        catch (Exception)
                        {
                            // This outer handler catches exceptions from the HIA, INI, save and
                            // parameter steps for this account, so the loop continues with the
                            // next account.
                            failureCodes.Add(AccountImporterFailureCode.FKPSendUserKeysFailed);
                            sendingFailed = true;
                        }

                        if (sendingFailed)
                        {
                            // Each failed account lowers the reported count by one, but never
                            // below zero. For example, 3 imported with 1 failure reports 2.
                            if (numberInserted > 0)
                            {
                                numberInserted--;
                            }

                            // Only accounts created in this import and not confirmed by the user
                            // are deleted. Pre-existing accounts are kept even if sending failed.
                            if (!account.BankKeysConfirmedByUser && !this.preExistingFKPAccounts.Contains(account))
                            {
                                try
                                {
                                    // An exception on deletion is ignored, so the loop continues
                                    // and the failure already recorded remains.
                                    this.accountProvider.DeleteAccount(account);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // The collected failures and the adjusted count are returned together. StoreFKP merges
            // the failures and takes over the count.
            return new Tuple<List<AccountImporterFailureCode>, int>(failureCodes, numberInserted);
        }

        /// <summary>
        /// Validates the entered <see cref="AccountSegment"/>s and saves them to users database.
        /// </summary>
        /// <param name="onlyValidate">Indicates whether it should only be validated and not stored.</param>
        /// <returns>The result of the storing procedure.</returns>
        private AccountImporterResult SaveOrValidateAccounts(bool onlyValidate)
        {
            // Segment imports run in stages: segment count and passwords, segment contents,
            // decryption, deserialization and account checks. Each later stage needs the earlier
            // ones to have passed.
            var failureCodes = new List<AccountImporterFailureCode>();
            var numberInserted = 0;

            this.ValidateSegmentNumber(ref failureCodes);
            this.ValidatePasswords(ref failureCodes);

            // A password mismatch does not stop this stage. It stays in the list, however, so the
            // failureCodes.Count check further down blocks saving.
            if (this.ContainsAnyFailure(failureCodes, new List<AccountImporterFailureCode>() { AccountImporterFailureCode.InsufficientSegmentsAdded, AccountImporterFailureCode.ImportPasswordInvalid }))
            {
                return new AccountImporterResult(failureCodes);
            }

            // Segment contents are checked only after all pages are present and an import password
            // exists.
            this.ValidateSegments(ref failureCodes);

            if (this.ContainsAnyFailure(failureCodes, new List<AccountImporterFailureCode>() { AccountImporterFailureCode.IncompleteSegment, AccountImporterFailureCode.CurrentSegmentNumberInvalid, AccountImporterFailureCode.NumberOfSegmentsInvalid }))
            {
                return new AccountImporterResult(failureCodes);
            }

            byte[] decryptedDataAsBytes = null;

            // The decrypted bytes come back through the ref argument. They stay null if there are
            // no segments or decryption does not succeed.
            this.DecryptAccounts(ref failureCodes, ref decryptedDataAsBytes);

            if (this.ContainsAnyFailure(failureCodes, new List<AccountImporterFailureCode>() { AccountImporterFailureCode.HMACVerificationFailure, AccountImporterFailureCode.DecryptionFailure, AccountImporterFailureCode.KeyDerivationFailure }))
            {
                return new AccountImporterResult(failureCodes);
            }

            List<AccountEntity> decryptedAccounts = null;
            License license = null;
            FKPSettings fkpSettings = null;

            // Deserialization and account checks both add to the same list. ValidateAccounts does
            // nothing when deserialization produced no accounts.
            this.DeserializeAccounts(ref failureCodes, decryptedDataAsBytes, ref decryptedAccounts, ref license, ref fkpSettings);
            this.ValidateAccounts(ref failureCodes, decryptedAccounts);

            // Saving needs a list with no failures at all, including password mismatches recorded
            // earlier.
            if (!onlyValidate && failureCodes.Count == 0)
            {
                numberInserted = this.InsertAccounts(ref failureCodes, decryptedAccounts);

                // The license and FKP login settings are applied only for Export (umap 1.2)
                // imports. This happens after InsertAccounts whatever it reported.
                if (this.CurrentImportType == ImportType.Export)
                {
                    if (license != null)
                    {
                        Settings.License = license;
                    }

                    if (fkpSettings != null)
                    {
                        // Each FKP setting is written to secure storage separately.
                        this.umappeStorage.SaveFKPUserID(fkpSettings.FKPLogin);
                        this.umappeStorage.SaveFKPPassword(fkpSettings.FKPPassword);
                        this.umappeStorage.SaveFKPBankcode(fkpSettings.FKPBankcode);
                        this.umappeStorage.SaveFKPUrl(fkpSettings.FKPUrl);
                    }
                }
            }

            // In validation mode, or after any failure, the count is 0.
            return new AccountImporterResult(failureCodes, numberInserted);
        }

        /// <summary>
        /// Deserializes the decrypted account data.
        /// </summary>
        /// <param name="failureCodes">List of <see cref="AccountImporterFailureCode"/> for a failure.</param>
        /// <param name="decrypted">The decrypted data.</param>
        /// <param name="decryptedAccounts">The deserialized <see cref="AccountEntity"/>s.</param>
        /// <param name="license">The contained license.</param>
        /// <param name="fKPSettings">The contained FKP settings.</param>
        private void DeserializeAccounts(ref List<AccountImporterFailureCode> failureCodes, byte[] decrypted, ref List<AccountEntity> decryptedAccounts, ref License license, ref FKPSettings fKPSettings)
        {
            try
            {
                // The decrypted bytes are read as UTF-8 text. Any exception from decoding or
                // parsing, including null input, is recorded as AccountDataStringInvalid.
                var data = Encoding.UTF8.GetString(decrypted, 0, decrypted.Length);
                // Besides the accounts, the marshaller fills the license and FKP settings through
                // the ref arguments. Both can stay null.
                decryptedAccounts = new AccountJsonMarshaller().Marshall(data, ref license, ref fKPSettings);
            }
            catch
            {
                failureCodes.Add(AccountImporterFailureCode.AccountDataStringInvalid);
            }
        }

        /// <summary>
        /// Decrypts the AccountData.
        /// </summary>
        /// <param name="failureCodes">List of <see cref="AccountImporterFailureCode"/> for a failure.</param>
        /// <param name="exportDataByte">ByteArray of decrypted data.</param>
        private void DecryptAccounts(ref List<AccountImporterFailureCode> failureCodes, ref byte[] exportDataByte)
        {
            // Sorting by page number restores the payload order regardless of scan order. For
            // example, pages added as 3, 1, 2 are joined as 1, 2, 3. The sorted list replaces the
            // field.
            this.accountSegments = this.accountSegments.OrderBy(e => e.CurrentPageNumber).ToList();

            StringBuilder encryptedDataAsString = new StringBuilder();
            foreach (var segment in this.accountSegments)
            {
                // The Base64 pieces are joined before decoding, so a page boundary may fall
                // anywhere in the encoded text.
                encryptedDataAsString.Append(segment.Data);
            }

            var firstSegment = this.accountSegments.FirstOrDefault();

            if (firstSegment == null)
            {
                return;
            }

            // Tag, salt and IV are taken only from the lowest-numbered page. An empty tag is
            // passed to the decrypter as null.
            var tag = string.IsNullOrEmpty(firstSegment.Tag) ? null : Convert.FromBase64String(firstSegment.Tag);
            var salt = Convert.FromBase64String(firstSegment.Salt);
            var iv = Convert.FromBase64String(firstSegment.IV);
            var encryptedData = Convert.FromBase64String(encryptedDataAsString.ToString());

            // The decrypter derives a key from the import password and salt, and writes the
            // plaintext into exportDataByte. Its result code is translated into a failure code
            // below.
            var decryptResult = AccountDataDecrypter.Decrypt(this.importPassword, tag, salt, iv, ref exportDataByte, encryptedData);

            this.AddFailureByDecryptionOutcome(ref failureCodes, decryptResult);
        }

        /// <summary>
        /// Validates the user <see cref="Key"/>s, the <see cref="ContextEntity"/>, the bank codes and the signature version for each contained <see cref="AccountEntity"/>.
        /// </summary>
        /// <param name="failureCodes">List of <see cref="AccountImporterFailureCode"/> for a failure.</param>
        /// <param name="accountEntities">List of <see cref="AccountEntity"/>s.</param>
        private void ValidateAccounts(ref List<AccountImporterFailureCode> failureCodes, List<AccountEntity> accountEntities)
        {
            // A null list means deserialization already failed and recorded its own failure.
            if (accountEntities == null)
            {
                return;
            }

            // All accounts are checked and every failure is added, so one account can add several
            // codes and several accounts can repeat a code.
            foreach (var account in accountEntities)
            {
                // All three private user keys must be present, because imported accounts, unlike
                // FKP accounts, bring their keys with them.
                if (account.GetKey(KeyType.PrivateUserAuthenticationKey) == null || account.GetKey(KeyType.PrivateUserEncryptionKey) == null || account.GetKey(KeyType.PrivateUserSignatureKey) == null)
                {
                    failureCodes.Add(AccountImporterFailureCode.UserKeyMissing);
                }

                // All four context values are required, because InsertAccounts compares them to
                // detect duplicates.
                if (account.Context == null || string.IsNullOrEmpty(account.Context.Url) || string.IsNullOrEmpty(account.Context.PartnerId) || string.IsNullOrEmpty(account.Context.UserId) || string.IsNullOrEmpty(account.Context.HostId))
                {
                    failureCodes.Add(AccountImporterFailureCode.ContextIncomplete);
                }

                if (account.BankCodes == null || account.BankCodes.Count == 0)
                {
                    failureCodes.Add(AccountImporterFailureCode.BankCodesMissing);
                }

                var signatureKey = account.GetKey(KeyType.PrivateUserSignatureKey);
                // Accounts whose signature key has the A004 version are rejected.
                if (signatureKey != null && !string.IsNullOrEmpty(signatureKey.Version) && signatureKey.Version == Constants.A004)
                {
                    failureCodes.Add(AccountImporterFailureCode.A004NotSupported);
                }
            }
        }

        /// <summary>
        /// Adds a failure to the failureCodeList, base on the decryptionResult.
        /// </summary>
        /// <param name="failureCodes">List of <see cref="AccountImporterFailureCode"/> for a failure.</param>
        /// <param name="decryptionResult">Information about the procedures success.</param>
        private void AddFailureByDecryptionOutcome(ref List<AccountImporterFailureCode> failureCodes, DecryptionResult decryptionResult)
        {
            switch (decryptionResult)
            {
                // Success adds nothing, so the decryption stage passes in SaveOrValidateAccounts.
                case DecryptionResult.Success:
                    return;

                case DecryptionResult.HMACVerificationFailure:
                    failureCodes.Add(AccountImporterFailureCode.HMACVerificationFailure);
                    return;

                case DecryptionResult.DecryptionFailure:
                    failureCodes.Add(AccountImporterFailureCode.DecryptionFailure);
                    return;

                case DecryptionResult.KeyDerivationFailure:
                    failureCodes.Add(AccountImporterFailureCode.KeyDerivationFailure);
                    return;

                // Any other result adds no failure, so the pipeline would continue to
                // deserialization.
                default:
                    return;
            }
        }

        /// <summary>
        /// Checks, if the failureCodeList contains any of the given failure codes.
        /// </summary>
        /// <param name="importFailures">All import failure codes.</param>
        /// <param name="relevantFailures">Failure codes which shall be looked for.</param>
        /// <returns>True, if any of the given failure codes is contained.</returns>
        private bool ContainsAnyFailure(List<AccountImporterFailureCode> importFailures, List<AccountImporterFailureCode> relevantFailures)
        {
            // Intersect uses set semantics, so duplicates do not matter. For example, failures [A,
            // A, B] against relevant [B, C] give {B} and return true.
            var intersection = importFailures.Intersect(relevantFailures).ToList();
            return intersection.Count > 0;
        }
    }
}
