/*
 * Builds and starts EBICS administrative orders for stored bank accounts: VEU/VEUB signature
 * submissions, SPR to disable an account, HCA to replace the authentication and encryption keys,
 * and PUB to replace the signature key. Each public entry point follows the same sequence. It sets
 * _currentMode, replaces _unsentTasks, creates a fresh TaskCompletionSource, and derives keys from
 * both passwords. It then reloads _accounts, queues tasks built by CreateTask, and calls
 * ExecuteTransaction, or completes the source with false. Because these members share fields,
 * starting a second operation replaces the mode and task list of the first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

using mivoria;
using pelratix;

using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.AccountCreator;
using UMappe.Services.Provider;
using UMappe.Services.Security;

namespace UMappe.Services.EbicsTransaction
{
	public partial class EbicsTransactionManager : IEbicsTransactionManager, IClientCFConnector
	{
		/// <summary>
		/// Queues one signature task for each order whose FkAccountEntity matches a loaded account,
		/// and skips orders with no match. The returned task is only resolved with false here when
		/// passwords are missing, authentication fails, accounts cannot be loaded, or no order
		/// matched.
		/// </summary>
		Task<bool> UpdateVEUBs(IReadOnlyCollection<BankOrderEntity> bankOrders, string authPassword, string signPassword, bool isVer3)
		{
			if (bankOrders != null && bankOrders.Count > 0)
			{
				// Mode, task list and completion source are reset before any validation, so a
				// rejected call still overwrites state left by an earlier operation.
				this._currentMode = isVer3 ? EbicsTransactionMode.VEUB_3 : EbicsTransactionMode.VEUB;
				this._unsentTasks = new List<pelratix.Task>();

				hveSignatureRequestCompletionSource = new TaskCompletionSource<bool>();

				if (string.IsNullOrEmpty(authPassword) || string.IsNullOrEmpty(signPassword))
				{
					hveSignatureRequestCompletionSource.TrySetResult(false);

					return hveSignatureRequestCompletionSource.Task;
				}

				// Both Authenticate calls always run, since the results are combined after both
				// have executed.
				var passwordKeyResult = _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out DerivedKey passwordKey);
				var signPasswordKeyResult = _authenticator.Authenticate(signPassword, KeyType.SignaturePasswordKey, out DerivedKey signPasswordKey);

				var authenticated = passwordKeyResult && signPasswordKeyResult;

				if (authenticated)
				{
					_accounts = _accountProvider.GetAllAccounts(passwordKey, signPasswordKey);

					if (_accounts is null)
					{
						hveSignatureRequestCompletionSource.TrySetResult(false);
						return hveSignatureRequestCompletionSource.Task;
					}

					foreach (var order in bankOrders)
					{
						// Matching is by account Id only. An order whose account is absent from
						// the decrypted set contributes no task.
						var account = _accounts.Find(x => x.Id == order.FkAccountEntity);

						if (account != null)
						{
							var accessDto = CreateMembershipAccess(account);
							// isVer3 selects both the order type ("VEU" or "VEUB") and the node
							// name. The attribute and the empty OrderID are the same for every
							// order.
							var orderDetails = new EbicsOrderDetailsDto
							{
								OrderType = isVer3 ? "VEU" : "VEUB",
								OrderAttribute = "DZHNN",
								OrderID = string.Empty,
								OrderParameters = new EbicsOrderParametersDto
								{
									NodeName = isVer3 ? global::n.a(88049) : global::n.a(87810)
								}
							};
							// The account's own partner ID is the default. A non-empty originator
							// partner ID replaces it, so an order from partner "B" on an account
							// of partner "A" is sent with KeyPairID "B".
							var partnerId = account.Context.PartnerId;

							if (order.OriginatorInfo != null && !string.IsNullOrEmpty(order.OriginatorInfo.PartnerID))
							{
								partnerId = order.OriginatorInfo.PartnerID;
							}

							orderDetails.OrderParameters.KeyValuePairs.Add(new EbicsKeyValuePairDto("KeyPairID", partnerId));
							orderDetails.OrderParameters.KeyValuePairs.Add(new EbicsKeyValuePairDto("OrderType", order.OrderType));
							orderDetails.OrderParameters.KeyValuePairs.Add(new EbicsKeyValuePairDto("OrderGuid", order.OrderID));

							// DataDigest is passed through as already Base64-encoded content; it
							// is not encoded again here.
							var orderData = new EbicsOrderdataDto
							{
								DataBase64 = order.DataDigest
							};
							var ebicsTask = new EbicsDto(orderDetails, orderData);
							var ebicsTaskResult = CreateTask(accessDto, ebicsTask);


							_unsentTasks.Add(ebicsTaskResult);
						}
					}

					// ExecuteTransaction only runs when at least one order produced a task.
					// Otherwise the caller receives false immediately.
					if (_unsentTasks.Count > 0)
					{
						ExecuteTransaction();
					}
					else
					{
						hveSignatureRequestCompletionSource.TrySetResult(false);
					}

					return hveSignatureRequestCompletionSource.Task;
				}
				else
				{
					hveSignatureRequestCompletionSource.TrySetResult(false);
					return hveSignatureRequestCompletionSource.Task;
				}
			}

			return hveSignatureRequestCompletionSource.Task;
		}


		/// <summary>
		/// Sends an SPR order for the single given account, looked up again by Id among the freshly
		/// decrypted accounts, and resolves through sprRequestCompletionSource.
		/// </summary>
		public Task<bool> DisableAccount(AccountEntity account, string authPassword, string signPassword)
		{
			if (account == null)
			{
				return this.sprRequestCompletionSource.Task;
			}

			this._currentMode = EbicsTransactionMode.SPR;
			this._unsentTasks = new List<pelratix.Task>();

			this.sprRequestCompletionSource = new TaskCompletionSource<bool>();

			if (string.IsNullOrEmpty(authPassword) || string.IsNullOrEmpty(signPassword))
			{
				this.sprRequestCompletionSource.TrySetResult(false);

				return this.sprRequestCompletionSource.Task;
			}

			var passwordKeyResult = _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out DerivedKey passwordKey);
			var signPasswordKeyResult = _authenticator.Authenticate(signPassword, KeyType.SignaturePasswordKey, out DerivedKey signPasswordKey);

			var authenticated = passwordKeyResult && signPasswordKeyResult;

			if (authenticated)
			{
				this._accounts = _accountProvider.GetAllAccounts(passwordKey, signPasswordKey);

				// The null-conditional lookup means a null account list behaves like "not found",
				// which leaves _unsentTasks empty and yields false.
				var foundaccount = this._accounts?.Find(x => x.Id == account.Id);

				if (foundaccount != null)
				{
					var accessDto = CreateMembershipAccess(foundaccount);
					var orderDetails = new EbicsOrderDetailsDto
					{
						OrderType = "SPR",
						OrderAttribute = "DZHNN",
						OrderID = string.Empty,
						OrderParameters = null
					};
					// SPR carries no business payload. A fixed two-character string is
					// Base64-encoded so that the order data is not empty.
					var orderData = new EbicsOrderdataDto
					{
						DataBase64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(".."))
					};
					var ebicsTask = new EbicsDto(orderDetails, orderData);
					var ebicsResult = this.CreateTask(accessDto, ebicsTask);

					_unsentTasks.Add(ebicsResult);
				}

				if (_unsentTasks.Count > 0)
				{
					ExecuteTransaction();
				}
				else
				{
					this.sprRequestCompletionSource.TrySetResult(false);
				}

				return this.sprRequestCompletionSource.Task;
			}
			else
			{
				sprRequestCompletionSource.TrySetResult(false);
				return this.sprRequestCompletionSource.Task;
			}
		}

		/// <summary>
		/// Generates a new authentication key and a new encryption key, then sends them in an HCA
		/// order, resolving through hcaRequestCompletionSource.
		/// </summary>
		public Task<bool> ChangeAuthCryptKeysForAccount(AccountEntity account, string authPassword, string signPassword)
		{
			if (account == null)
			{
				return this.hcaRequestCompletionSource.Task;
			}

			this._currentMode = EbicsTransactionMode.HCA;
			this._unsentTasks = new List<pelratix.Task>();

			this.hcaRequestCompletionSource = new TaskCompletionSource<bool>();

			if (string.IsNullOrEmpty(authPassword) || string.IsNullOrEmpty(signPassword))
			{
				this.hcaRequestCompletionSource.TrySetResult(false);

				return this.hcaRequestCompletionSource.Task;
			}

			// Unlike the VEU and SPR paths, the derived password keys are written to instance
			// fields, so other members of the class can use them after this method returns.
			var passwordKeyResult = _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out authenticationPasswordKey);
			var signPasswordKeyResult = _authenticator.Authenticate(signPassword, KeyType.SignaturePasswordKey, out signaturePasswordKey);

			var authenticated = passwordKeyResult && signPasswordKeyResult;

			if (authenticated)
			{
				_accounts = _accountProvider.GetAllAccounts(authenticationPasswordKey, signaturePasswordKey);

				var foundaccount = _accounts?.Find(x => x.Id == account.Id);

				if (foundaccount != null)
				{
					// The new private keys are generated only after the account is found. They are
					// kept in fields, and the HCA order data built from them carries the account
					// and both keys.
					newHcaAuthenticationKey = GenerateAccountKeysEnhancer.GenerateKey(KeyType.PrivateUserAuthenticationKey);
					newHcaEncryptionKey = GenerateAccountKeysEnhancer.GenerateKey(KeyType.PrivateUserEncryptionKey);

					var accessDto = CreateMembershipAccess(foundaccount);
					var orderDetails = new EbicsOrderDetailsDto
					{
						OrderType = "HCA",
						OrderAttribute = "DZHNN",
						OrderID = string.Empty,
						OrderParameters = null
					};
					// GetHCAOrderData returns text that is UTF-8 encoded and then Base64-encoded
					// for DataBase64.
					var orderData = new EbicsOrderdataDto
					{
						DataBase64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(OrderDataProvider.GetHCAOrderData(foundaccount, newHcaAuthenticationKey, newHcaEncryptionKey)))
					};
					var ebicsTask = new EbicsDto(orderDetails, orderData);
					var ebicsTaskResult = CreateTask(accessDto, ebicsTask);


					_unsentTasks.Add(ebicsTaskResult);
				}

				if (_unsentTasks.Count > 0)
				{
					ExecuteTransaction();
				}
				else
				{
					this.hcaRequestCompletionSource.TrySetResult(false);
				}

				return this.hcaRequestCompletionSource.Task;
			}
			else
			{
				hcaRequestCompletionSource.TrySetResult(false);
				return this.hcaRequestCompletionSource.Task;
			}
		}

		/// <summary>
		/// Generates a new signature key and sends it in a PUB order, resolving through
		/// pubRequestCompletionSource. The overall flow matches ChangeAuthCryptKeysForAccount, but
		/// only one key is involved.
		/// </summary>
		public Task<bool> ChangeSignKeyForAccount(AccountEntity account, string authPassword, string signPassword)
		{
			if (account == null)
			{
				return this.pubRequestCompletionSource.Task;
			}

			this._currentMode = EbicsTransactionMode.PUB;
			this._unsentTasks = new List<pelratix.Task>();

			this.pubRequestCompletionSource = new TaskCompletionSource<bool>();

			if (string.IsNullOrEmpty(authPassword) || string.IsNullOrEmpty(signPassword))
			{
				this.pubRequestCompletionSource.TrySetResult(false);

				return this.pubRequestCompletionSource.Task;
			}

			// Password keys go into the same fields as in the HCA path, so whichever of the two
			// operations ran last determines their values.
			var passwordKeyResult = _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out authenticationPasswordKey);
			var signPasswordKeyResult = _authenticator.Authenticate(signPassword, KeyType.SignaturePasswordKey, out signaturePasswordKey);

			var authenticated = passwordKeyResult && signPasswordKeyResult;

			if (authenticated)
			{
				this._accounts = _accountProvider.GetAllAccounts(authenticationPasswordKey, signaturePasswordKey);

				var foundaccount = _accounts?.Find(x => x.Id == account.Id);

				if (foundaccount != null)
				{
					// The new signature key stays in newPubUserSignatureKey after the call, and
					// GetPUBOrderData embeds it in the order payload.
					newPubUserSignatureKey = GenerateAccountKeysEnhancer.GenerateKey(KeyType.PrivateUserSignatureKey);

					var accessDto = CreateMembershipAccess(foundaccount);
					var orderDetails = new EbicsOrderDetailsDto
					{
						OrderType = "PUB",
						OrderAttribute = "DZHNN",
						OrderID = string.Empty,
						OrderParameters = null
					};
					var orderData = new EbicsOrderdataDto
					{
						DataBase64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(OrderDataProvider.GetPUBOrderData(foundaccount, newPubUserSignatureKey)))
					};
					var ebicsTask = new EbicsDto(orderDetails, orderData);
					var ebicsTaskResult = CreateTask(accessDto, ebicsTask);


					_unsentTasks.Add(ebicsTaskResult);
				}

				if (_unsentTasks.Count > 0)
				{
					ExecuteTransaction();
				}
				else
				{
					this.pubRequestCompletionSource.TrySetResult(false);
				}

				return this.pubRequestCompletionSource.Task;
			}
			else
			{
				pubRequestCompletionSource.TrySetResult(false);
				return this.pubRequestCompletionSource.Task;
			}
		}

		/// <summary>
		/// Reads the transaction phase return code from a callback. It takes the first item named
		/// TransactionPhaseReturnCode that has exactly one string value and casts its integer to
		/// CallbackKeytype, so a value "3" yields (CallbackKeytype)3. int.Parse throws if that
		/// value is not numeric.
		/// </summary>
		private static CallbackKeytype ExtractTransactionPhaseReturnCode(CFCallbackData ebicsCallbackData)
		{
			if (ebicsCallbackData?.CallbackItemVector != null)
			{
				// If items exist but none match, FirstOrDefault returns the enum's zero value
				// rather than Undefined.
				return ebicsCallbackData
					.CallbackItemVector
					.Where(x => x.EntityNodeName == "TransactionPhaseReturnCode" && x.ValueAsStringArray.Length == 1)
					.Select(callbackItem => (CallbackKeytype)(int.Parse(callbackItem.ValueAsStringArray[0])))
					.FirstOrDefault();
			}

			// Reached only when the callback or its item vector is null.
			return CallbackKeytype.Undefined;
		}
	}
}
