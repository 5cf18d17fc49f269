/*
 * Collects encrypted migration data and passwords, then decrypts, parses and checks the imported
 * accounts and license, and stores them on request. Callers first pass the base64 data to
 * AddMigrationData and set the three passwords. The signing and authentication setters record
 * whether the password authenticated and keep the derived key. Save and Validate share one
 * pipeline that gathers failure codes and returns early on fatal ones. Accounts are written only
 * by Save and only when no code was gathered, but a parsed license is stored in both modes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Models;
using UMappe.Services.AccountImporter;
using UMappe.Services.Provider;
using UMappe.Services.Security;

namespace UMappe.Services.AccountMigrator
{
	public class AccountMigrator : IAccountMigrator
	{
		private readonly IAuthenticator authenticator;

		private readonly IAccountProvider accountProvider;

		/// <summary>
		/// The encrypted blobs, IV and salt are filled by AddMigrationData and stay from earlier
		/// calls until they are overwritten.
		/// </summary>
		private byte[] cryptedAccountData;

		private byte[] cryptedLicenseData;

		private byte[] initialisationVector;

		private byte[] salt;

		/// <summary>
		/// Replaced by the out value of Authenticate on each SetSigningPassword call, and passed to
		/// accountProvider.Save together with authenticationKey.
		/// </summary>
		private DerivedKey signingKey;

		private DerivedKey authenticationKey;

		private string importPassword;

		/// <summary>
		/// Both match flags start false, so Save and Validate report both mismatches until the
		/// password setters succeed.
		/// </summary>
		private bool authenticationPasswordMatch;

		private bool signingPasswordMatch;

		public AccountMigrator(IAuthenticator authenticator, IAccountProvider accountProvider)
		{
			this.authenticator = authenticator;
			this.accountProvider = accountProvider;
			Initialize();
		}

		private void Initialize()
		{
			signingKey = new DerivedKey();
			authenticationKey = new DerivedKey();
			signingPasswordMatch = false;
			authenticationPasswordMatch = false;
		}

		public void AddMigrationData(MigrationData migrationData)
		{
			if (migrationData == null)
			{
				return;
			}
			// Each field is overwritten only when its string is non-empty, so an empty value keeps
			// the earlier data. Invalid base64 throws FormatException out of this method.
			if (!string.IsNullOrEmpty(migrationData.CryptedJsonData))
			{
				cryptedAccountData = Convert.FromBase64String(migrationData.CryptedJsonData);
			}
			if (!string.IsNullOrEmpty(migrationData.CryptedLicenseJsonData))
			{
				cryptedLicenseData = Convert.FromBase64String(migrationData.CryptedLicenseJsonData);
			}
			if (!string.IsNullOrEmpty(migrationData.InitializationVector))
			{
				initialisationVector = Convert.FromBase64String(migrationData.InitializationVector);
			}
			if(!string.IsNullOrEmpty(migrationData.Salt))
			{
				salt = Convert.FromBase64String(migrationData.Salt);
			}
		}

		public void SetSigningPassword(string password)
		{
			// signingKey takes the out value even when authentication fails, which is why the
			// match flag is checked before any save.
			signingPasswordMatch = authenticator.Authenticate(password, KeyType.SignaturePasswordKey, out signingKey);
		}

		public void SetAuthenticationPassword(string password)
		{
			authenticationPasswordMatch = authenticator.Authenticate(password, KeyType.AuthenticationPasswordKey, out authenticationKey);
		}

		public void SetTransportPassword(string password)
		{
			// Used as the decryption password for both blobs. Only emptiness is checked here.
			importPassword = password;
		}

		public AccountImporterResult Save()
		{
			return CommonSaveValidateFunction(false);
		}

		public AccountImporterResult Validate()
		{
			return CommonSaveValidateFunction(true);
		}


		/// <summary>
		/// validationMode true runs every check without saving accounts. The returned result
		/// carries every gathered code and the number of accounts added.
		/// </summary>
		private AccountImporterResult CommonSaveValidateFunction(bool validationMode)
		{
			List<AccountImporterFailureCode> failureCodes = new List<AccountImporterFailureCode>();
			byte[] accountData = null;
			byte[] licenseData = null;
			int accountDataCount = 0;

			// Password mismatches are recorded but do not stop the run. Example: with a wrong
			// signing password, decryption and parsing still run and may add more codes, but the
			// non-empty list skips AddAccounts.
			AddFailureCode(ref failureCodes, cryptedAccountData);
			AddFailureCode(ref failureCodes);

			// Only missing account data or an empty import password end the run here, since
			// decryption cannot proceed without them.
			if (IsAnyContained(failureCodes, new List<AccountImporterFailureCode> { AccountImporterFailureCode.NoMigrationAccountDataAdded, AccountImporterFailureCode.ImportPasswordInvalid }))
			{
				return new AccountImporterResult(failureCodes);
			}

			EnterMigrationData(ref failureCodes, ref accountData, cryptedAccountData);
			EnterMigrationData(ref failureCodes, ref licenseData, cryptedLicenseData);

			// An HMAC failure does not return early, so parsing still runs on whatever the
			// decrypter left in the buffers.
			if (IsAnyContained(failureCodes, new List<AccountImporterFailureCode> { AccountImporterFailureCode.DecryptionFailure, AccountImporterFailureCode.KeyDerivationFailure }))
			{
				return new AccountImporterResult(failureCodes);
			}

			License license = null;
			// If licenseData is still null, reading its Length throws inside the try, so the code
			// LicenseDataStringInvalid is added and license stays null.
			EnterLicenseData(ref failureCodes, licenseData, out license);

			// A parsed license is stored even in validation mode.
			if (license != null && !IsAnyContained(failureCodes, new List<AccountImporterFailureCode> { AccountImporterFailureCode.LicenseDataStringInvalid }))
			{
				SaveLicenseData(license);
			}

			List<AccountEntity> accounts = null;
			EnterMigrationData(ref failureCodes, accountData, out accounts);
			CheckMigrationData(ref failureCodes, accounts);

			// In all other cases accountDataCount stays 0.
			if (!validationMode && failureCodes.Count == 0)
			{
				accountDataCount = AddAccounts(ref failureCodes, accounts);
			}

			return new AccountImporterResult(failureCodes, accountDataCount);
		}

		private void AddFailureCode(ref List<AccountImporterFailureCode> failureCodes, byte[] accountData)
		{
			if (accountData == null || accountData.Length == 0)
			{
				if (failureCodes != null)
				{
					failureCodes.Add(AccountImporterFailureCode.NoMigrationAccountDataAdded);
				}
			}
		}

		private void AddFailureCode(ref List<AccountImporterFailureCode> failureCodes)
		{
			if (!authenticationPasswordMatch)
			{
				if (failureCodes != null)
				{
					failureCodes.Add(AccountImporterFailureCode.AuthenticationPasswordMismatch);
				}
			}
			if (!signingPasswordMatch)
			{
				if (failureCodes != null)
				{
					failureCodes.Add(AccountImporterFailureCode.SigningPasswordMismatch);
				}
			}
			if (String.IsNullOrEmpty(importPassword))
			{
				if (failureCodes != null)
				{
					failureCodes.Add(AccountImporterFailureCode.ImportPasswordInvalid);
				}
			}
		}


		/// <summary>
		/// Returns true when the two lists share any code. A null list1 gives a null count, and
		/// null &gt; 0 is false.
		/// </summary>
		private static bool IsAnyContained(IEnumerable<AccountImporterFailureCode> list1, IEnumerable<AccountImporterFailureCode> list2)
		{
			List<AccountImporterFailureCode> list3 = list1?.Intersect(list2)?.ToList();
			return list3?.Count > 0;
		}

		/// <summary>
		/// Maps a decrypter result to a failure code. Success, and any value not listed, add
		/// nothing.
		/// </summary>
		private static void AddFailureCode(ref List<AccountImporterFailureCode> failureCodes, DecryptionResult result)
		{
			switch (result)
			{
				case DecryptionResult.Success:
					return;
				case DecryptionResult.HMACVerificationFailure:
					if (failureCodes != null)
					{
						failureCodes.Add(AccountImporterFailureCode.HMACVerificationFailure);
					}
					return;
				case DecryptionResult.DecryptionFailure:
					if (failureCodes != null)
					{
						failureCodes.Add(AccountImporterFailureCode.DecryptionFailure);
					}
					return;
				case DecryptionResult.KeyDerivationFailure:
					if (failureCodes != null)
					{
						failureCodes.Add(AccountImporterFailureCode.KeyDerivationFailure);
					}
					return;
			}
		}

		private void EnterMigrationData(ref List<AccountImporterFailureCode> failureCodes, ref byte[] accountData, byte[] cryptedData)
		{
			// accountData is passed by ref and receives the plaintext produced from cryptedData.
			DecryptionResult decryptionResult = AccountDataDecrypter.Decrypt(importPassword, salt, initialisationVector, ref accountData, cryptedData);
			AddFailureCode(ref failureCodes, decryptionResult);
		}

		private static void EnterLicenseData(ref List<AccountImporterFailureCode> failureCodes, byte[] licenseData, out License license)
		{
			try
			{
				// An empty decoded string gives a null license with no failure code. Non-empty
				// text that fails to deserialize throws and adds LicenseDataStringInvalid.
				string jsonString = Encoding.UTF8.GetString(licenseData, 0, licenseData.Length);
				if (!string.IsNullOrEmpty(jsonString))
				{
					license = JsonConvert.DeserializeObject<License>(jsonString);
				}
				else
				{
					license = null;
				}
			}
			catch
			{
				license = null;
				if (failureCodes != null)
				{
					failureCodes.Add(AccountImporterFailureCode.LicenseDataStringInvalid);
				}
			}
		}

		private static void EnterMigrationData(ref List<AccountImporterFailureCode> failureCodes, byte[] accountData, out List<AccountEntity> accounts)
		{
			try
			{
				// A null buffer or a failed marshal lands in the catch, leaving accounts null with
				// AccountDataStringInvalid.
				string jsonString = Encoding.UTF8.GetString(accountData, 0, accountData.Length);
				AccountJsonMarshaller accountJsonMarshaller = new AccountJsonMarshaller();
				accounts = accountJsonMarshaller.MarshallMigration(jsonString);
			}
			catch (Exception)
			{
				accounts = null;
				if (failureCodes != null)
				{
					failureCodes.Add(AccountImporterFailureCode.AccountDataStringInvalid);
				}
			}
		}

		/// <summary>
		/// Checks run per account, so codes can repeat. Example: two accounts without bank codes
		/// add BankCodesMissing twice. A null list adds nothing.
		/// </summary>
		private static void CheckMigrationData(ref List<AccountImporterFailureCode> failureCodes, IEnumerable<AccountEntity> accounts)
		{
			IEnumerable<AccountEntity> enumerable = accounts;
			if (accounts == null)
			{
				enumerable = new List<AccountEntity>();
			}
			foreach (AccountEntity account in enumerable)
			{
				//Irgendein Schlüssel des Benutzers fehlt.
				if (account.GetKey(KeyType.PrivateUserAuthenticationKey) == null || account.GetKey(KeyType.PrivateUserEncryptionKey) == null || account.GetKey(KeyType.PrivateUserSignatureKey) == null)
				{
					if (failureCodes != null)
					{
						failureCodes.Add(AccountImporterFailureCode.UserKeyMissing);
					}
				}
				// Every one of the four context fields must be non-empty, because AddAccounts
				// matches duplicates on these fields.
				if (account.Context == null || String.IsNullOrEmpty(account.Context.Url) || String.IsNullOrEmpty(account.Context.PartnerId) || String.IsNullOrEmpty(account.Context.UserId) || String.IsNullOrEmpty(account.Context.HostId))
				{
					if (failureCodes != null)
					{
						failureCodes.Add(AccountImporterFailureCode.ContextIncomplete);
					}
				}
				if (account.BankCodes == null || account.BankCodes.Count == 0)
				{
					if (failureCodes != null)
					{
						failureCodes.Add(AccountImporterFailureCode.BankCodesMissing);
					}
				}
			}
		}

		private static void SaveLicenseData(License license)
		{
			// Writes to the static Settings, so the license is shared outside this instance.
			Settings.License = license;
		}

		/// <summary>
		/// Returns how many imported accounts were saved. Accounts whose HostId, Url, PartnerId and
		/// UserId all equal those of a stored account are skipped.
		/// </summary>
		private int AddAccounts(ref List<AccountImporterFailureCode> failureCodes, IEnumerable<AccountEntity> accounts)
		{
			try
			{
				// Read once before the loop, so matches are checked only against accounts stored
				// beforehand. A null list means nothing is saved and 0 is returned.
				List<AccountEntity> list = accountProvider.GetAllAccounts();
				int num = 0;
				IEnumerable<AccountEntity> enumerable = accounts;
				if (accounts == null)
				{
					enumerable = new List<AccountEntity>();
				}
				foreach (AccountEntity account in enumerable)
				{
					if (list != null && list.FindIndex((AccountEntity i) => account.Context.HostId == i.Context.HostId && account.Context.Url == i.Context.Url && account.Context.PartnerId == i.Context.PartnerId && account.Context.UserId == i.Context.UserId) == -1)
					{
						accountProvider.Save(account, authenticationKey, signingKey);
						num++;
					}
				}
				return num;
			}
			catch (Exception)
			{
				// Accounts saved before the exception stay saved, but the method reports 0.
				if (failureCodes != null)
				{
					failureCodes.Add(AccountImporterFailureCode.DataBaseError);
				}
				return 0;
			}
		}
	}
}
