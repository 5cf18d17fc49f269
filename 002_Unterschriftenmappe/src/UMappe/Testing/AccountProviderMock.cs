namespace UMappe.Testing
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Newtonsoft.Json;
	using UMappe.Entities;
	using UMappe.Models;
	using UMappe.Services.Provider;


	/// <summary>
	/// Account provider mock.
	/// </summary>
	public class AccountProviderMock : IAccountProvider
	{
		private static readonly string[] bankCodeList = new string[] {
			"10000000", "21000052", "5001052", "60050101", "75000000", "76000000", "70050003"
		};

		private readonly List<AccountEntity> accounts;


		/// <summary>
		/// Initializes a new instance of the <see cref="T:UMappe.Testing.AccountProviderMock"/> class.
		/// </summary>
		public AccountProviderMock()
		{
			accounts = new List<AccountEntity>();

			// Runs exactly seven times because each pass reads bankCodeList[i], and that array has
			// seven entries; a higher count throws IndexOutOfRangeException.
			for (int i = 0; i < 7; i++)
			{
				// Each pass deserializes a fresh copy, so every account gets its own Context and
				// BankCodes instead of sharing one set of objects.
				var account = JsonConvert.DeserializeObject<AccountEntity>(AccountMock.Json);

				account.Id = Guid.NewGuid();
				account.Context.HostId = string.Format("023ND84H{0}", i);
				// Cycles the cast value 0, 1, 2, 3, 0, 1, 2 across the seven accounts; i = 5 gives
				// 1.
				account.Origin = (Origin)(i % 4);
				// Assumes the mock JSON yields at least one bank code.
				account.BankCodes[0] = bankCodeList[i];

				accounts.Add(account);
			}
		}


		/// <summary>
		/// Save the specified account.
		/// </summary>
		/// <param name="account">Account.</param>
		/// <param name="derivedAuthKey">Derived auth key.</param>
		/// <param name="derivedSignKey">Derived sign key.</param>
		public void Save(AccountEntity account, DerivedKey derivedAuthKey, DerivedKey derivedSignKey)
		{
			throw new NotImplementedException();
		}


		/// <summary>
		/// Save the specified account.
		/// </summary>
		/// <param name="account">Account.</param>
		public void Save(AccountEntity account)
		{
			throw new NotImplementedException();
		}


		/// <summary>
		/// Gets the account by identifier.
		/// </summary>
		/// <returns>The account by identifier.</returns>
		/// <param name="id">Identifier.</param>
		public AccountEntity GetAccountById(Guid id)
		{
			// Returns null when no account has this id.
			return accounts.FirstOrDefault(item => item.Id == id);
		}


		/// <summary>
		/// Gets all accounts.
		/// </summary>
		/// <returns>The all accounts.</returns>
		public List<AccountEntity> GetAllAccounts()
		{
			// Hands out the internal list itself, so callers' changes alter the mock's state.
			return accounts;
		}


		/// <inheritdoc />
		public List<AccountEntity> GetAllAccountsWithNoUserKeys()
		{
			throw new NotImplementedException();
		}


		/// <inheritdoc />
		public List<AccountEntity> GetAllAccounts(DerivedKey derivedAuthKey)
		{
			throw new NotImplementedException();
		}


		/// <inheritdoc />
		public List<AccountEntity> GetAllAccounts(DerivedKey derivedAuthKey, DerivedKey derivedSignKey)
		{
			// Both keys are ignored.
			return GetAllAccounts();
		}


		/// <inheritdoc />
		public bool FullInitializedAccountsAvailable()
		{
			// False for an empty list; true as soon as one account has all three flags set.
			return accounts.Any(item => item.HiaHasBeenSentToBankServer && item.IniHasBeenSentToBankServer && item.BankKeysConfirmedByUser);
		}


		/// <summary>
		/// Deletes the account.
		/// </summary>
		/// <returns>
		/// <c>true</c> Deletion succeeded.
		/// </returns>
		/// <param name="account">Account.</param>
		public bool DeleteAccount(AccountEntity account)
		{
			var result = false;

			if (account == null)
			{
				return result;
			}

			// Matches by Id, so a different instance with the same Id still removes the stored
			// entry.
			var acc = GetAllAccounts().Find(item => item.Id == account.Id);

			if (acc != null)
			{
				accounts.Remove(acc);
				result = true;
			}

			return result;
		}
	}
}
