/*
 * Sets up bank user accounts and their key material. Two password-derived keys are kept in fields:
 * the password setters fill them, Reset replaces them, and Save passes both to the account
 * provider along with the account. CreateEmptyAccount builds an unsaved account after a duplicate
 * check. The key-generation methods add private user keys to an existing account, clear its sent
 * and confirmed flags and then call Save, so they use whatever passwords were set last or the
 * empty keys from Reset.
 */
using System;
using System.Collections.Generic;

using UMappe.Entities;
using UMappe.Models;
using UMappe.Diagnostics;
using UMappe.Services.Localization;
using UMappe.Services.Provider;
using UMappe.Services.DialogService;
using UMappe.Services.Security;
using UMappe.Services.Validator;

namespace UMappe.Services.AccountCreator
{
	/// <summary>
	/// The class creates accounts, generates their user keys and saves them with the derived password keys
	/// </summary>
	public class AccountCreator : IAccountCreator
	{

		#region Private Fields

		private readonly IAccountProvider accountProvider;
		private readonly IAuthenticator authenticator;
		private readonly IDialogService dialogService;
		private readonly ILanguageUpdater languageUpdater;

		#endregion

		/// <summary>
		/// Password-derived keys handed to the provider on every Save; they keep their values
		/// across accounts until Reset or a setter replaces them.
		/// </summary>
		DerivedKey signingKey;
		DerivedKey authenticationKey;

		#region Konstruktoren
		public AccountCreator(IAccountProvider accountProvider, IAuthenticator authenticator, IDialogService dialogService, ILanguageUpdater languageUpdater)
		{
			this.dialogService = dialogService;
			this.authenticator = authenticator;
			this.accountProvider = accountProvider;
			this.languageUpdater = languageUpdater;
			// Gives both key fields fresh DerivedKey instances, so Save has values even before any
			// password is set.
			Reset();
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// The authenticator writes the derived key straight into the field through the out
		/// parameter; any return value of Authenticate is ignored.
		/// </summary>
		public void SetSigningPassword(string pwd)
            => authenticator.Authenticate(pwd, KeyType.SignaturePasswordKey, out signingKey);

        public void SetAuthenticationPassword(string pwd)
            => authenticator.Authenticate(pwd, KeyType.AuthenticationPasswordKey, out authenticationKey);

		/// <summary>
		/// Being async void, the method returns to its caller at the first await, so callers cannot
		/// await the alert and exceptions from saving never reach them; failures are traced and
		/// shown as a dialog instead.
		/// </summary>
		public async void Save(AccountEntity account)
		{
			try
			{
                accountProvider.Save(account, authenticationKey, signingKey);
            }
            catch (Exception n)
			{
				Trace.TraceError(languageUpdater["Nutzerkonto konnte nicht gespeichert werden"], n,
						 CustomExceptionTypes.ACCOUNTCREATOR_ERROR, null);
				await dialogService.DisplayAlertAsync(languageUpdater["Nutzerkonto konnte nicht gespeichert werden"], languageUpdater["Bitte starten Sie die App neu und versuchen Sie es erneut."], languageUpdater["Ok"]);
			}
		}

        /// <summary>
        /// Adds the requested private keys to the account and saves it. Nothing happens when the
        /// existence validator returns true or the context validator returns false; any exception
        /// is traced and not rethrown, so callers get no signal of failure.
        /// </summary>
        private void GenerateKeysForAccount(ref AccountEntity account, bool generateAuthCryptKeys, bool generateSignKey)
        {
            try
            {
                if (AccountUserKeysExistenceValidator.Validate(account) || !AccountContextValidator.Validate(account))
                {
                    return;
                }

                if (generateAuthCryptKeys)
                {
                    GenerateAccountKeysEnhancer.GenerateKeyAndEnhanceAccount(ref account, KeyType.PrivateUserAuthenticationKey);
                    GenerateAccountKeysEnhancer.GenerateKeyAndEnhanceAccount(ref account, KeyType.PrivateUserEncryptionKey);
                    // New authentication and encryption keys have not been sent yet, so the HIA
                    // flag is cleared; the INI flag is cleared the same way after a new signature
                    // key.
                    account.HiaHasBeenSentToBankServer = false;
                }
                if (generateSignKey)
                {
                    GenerateAccountKeysEnhancer.GenerateKeyAndEnhanceAccount(ref account, KeyType.PrivateUserSignatureKey);
                    account.IniHasBeenSentToBankServer = false;
                }

                // Bank key confirmation is cleared whichever keys were generated.
                account.BankKeysConfirmedByUser = false;
                Save(account);
            }
            catch (Exception ex)
            {
                Trace.TraceError(languageUpdater["Schlüssel konnten nicht erzeugt werden"], ex,
                         CustomExceptionTypes.ACCOUNTCREATOR_ERROR, null);
            }
        }

		public void GenerateAuthCryptKeysForAccount(ref AccountEntity account)
            => GenerateKeysForAccount(ref account, true, false);

        public void GenerateSignKeyForAccount(ref AccountEntity account)
            => GenerateKeysForAccount(ref account, false, true);

		public AccountEntity CreateEmptyAccount(string customerID,
											  string userID,
											  string hostID,
											  string url,
											  string blz)
		{
			// A null or empty list skips the duplicate check.
			var accounts = accountProvider.GetAllAccounts();

		    bool doesAccountWithGivenUserIdAlreadyExist = false;
			if (accounts != null && accounts.Count > 0)
			{
				// Duplicates match on host ID, URL, customer ID and user ID; the bank code is not
				// compared, so the same user under another bank code still counts as existing.
				doesAccountWithGivenUserIdAlreadyExist = accounts.FindIndex(account =>
																   hostID == account.Context.HostId 
															&& url == account.Context.Url
															&& customerID == account.Context.PartnerId
															&& userID == account.Context.UserId) != -1;

			}

			if (doesAccountWithGivenUserIdAlreadyExist)
			{
				// Callers receive null, not an exception, for a duplicate.
				return null;
			}
            
			var newAccount = new AccountEntity
			{
				IniHasBeenSentToBankServer = false,
				HiaHasBeenSentToBankServer = false,
				BankKeysConfirmedByUser = false,
				EnabledFetchingInfos = true,
				Origin = Origin.Manual,
				Context = new ContextEntity(url, hostID, customerID, userID),
				BankCodes = new List<string> { blz }
			};


			// The account is returned unsaved and without keys.
			return newAccount;
		}

		public void Reset()
		{
			// The existing key objects are replaced, not cleared in place.
			authenticationKey = new DerivedKey();
			signingKey = new DerivedKey();
		}
		#endregion
	}
}
