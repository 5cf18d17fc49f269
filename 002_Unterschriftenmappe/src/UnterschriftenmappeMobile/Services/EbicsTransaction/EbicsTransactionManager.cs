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
		private List<pelratix.Task> EbicsTasks { get; set; }


		Task<bool> UpdateVEUBs(IReadOnlyCollection<BankOrderEntity> bankOrders, string authPassword, string signPassword, bool isVer3)
		{
			if (bankOrders != null && bankOrders.Count > 0)
			{
				this.EbicsTransactionMode = isVer3 ? EbicsTransactionMode.VEUB_3 : EbicsTransactionMode.VEUB;
				this.EbicsTasks = new List<pelratix.Task>();

				arb = new TaskCompletionSource<bool>();

				if (string.IsNullOrEmpty(authPassword) || string.IsNullOrEmpty(signPassword))
				{
					arb.TrySetResult(false);

					return arb.Task;
				}

				var passwordKeyResult = aqv.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out DerivedKey passwordKey);
				var signPasswordKeyResult = aqv.Authenticate(signPassword, KeyType.SignaturePasswordKey, out DerivedKey signPasswordKey);

				var authenticated = passwordKeyResult && signPasswordKeyResult;

				if (authenticated)
				{
					Accounts = aqw.GetAllAccounts(passwordKey, signPasswordKey);

					if (Accounts is null)
					{
						return arb.Task;
					}

					foreach (var order in bankOrders)
					{
						var account = Accounts.Find(x => x.Context.PublicKeyID == order.AccountPublicKeyID);

						if (account != null)
						{
							var accessDto = GetEbicsAccessDtoFromAccount(account);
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
							var partnerId = account.Context.PartnerId;

							if (order.OriginatorInfo != null && !string.IsNullOrEmpty(order.OriginatorInfo.PartnerID))
							{
								partnerId = order.OriginatorInfo.PartnerID;
							}

							orderDetails.OrderParameters.KeyValuePairs.Add(new EbicsKeyValuePairDto("KeyPairID", partnerId));
							orderDetails.OrderParameters.KeyValuePairs.Add(new EbicsKeyValuePairDto("OrderType", order.OrderType));
							orderDetails.OrderParameters.KeyValuePairs.Add(new EbicsKeyValuePairDto("OrderGuid", order.OrderID));

							var orderData = new EbicsOrderdataDto
							{
								DataBase64 = order.DataDigest
							};
							var ebicsTask = new EbicsDto(orderDetails, orderData);
							var ebicsTaskResult = SendOrder(accessDto, ebicsTask);


							EbicsTasks.Add(ebicsTaskResult);
						}
					}

					if (EbicsTasks.Count > 0)
					{
						ProcessEbicsTasks();
					}

					return arb.Task;
				}
				else
				{
					arb.TrySetResult(false);
					return arb.Task;
				}
			}

			return arb.Task;
		}


		public Task<bool> DisableAccount(AccountEntity account, string authPassword, string signPassword)
		{
			if (account == null)
			{
				return this.aqy.Task;
			}

			this.EbicsTransactionMode = EbicsTransactionMode.SPR;
			this.EbicsTasks = new List<pelratix.Task>();

			this.aqy = new TaskCompletionSource<bool>();

			if (string.IsNullOrEmpty(authPassword) || string.IsNullOrEmpty(signPassword))
			{
				this.aqy.TrySetResult(false);

				return this.aqy.Task;
			}

			var passwordKeyResult = aqv.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out DerivedKey passwordKey);
			var signPasswordKeyResult = aqv.Authenticate(signPassword, KeyType.SignaturePasswordKey, out DerivedKey signPasswordKey);

			var authenticated = passwordKeyResult && signPasswordKeyResult;

			if (authenticated)
			{
				this.Accounts = aqw.GetAllAccounts(passwordKey, signPasswordKey);

				var foundaccount = this.Accounts?.Find(x => x.Context.PublicKeyID == account.PublicKeyID);

				if (foundaccount != null)
				{
					var accessDto = GetEbicsAccessDtoFromAccount(foundaccount);
					var orderDetails = new EbicsOrderDetailsDto
					{
						OrderType = "SPR",
						OrderAttribute = "DZHNN",
						OrderID = string.Empty,
						OrderParameters = null
					};
					var orderData = new EbicsOrderdataDto
					{
						DataBase64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(".."))
					};
					var ebicsTask = new EbicsDto(orderDetails, orderData);
					var ebicsResult = this.SendOrder(accessDto, ebicsTask);

					EbicsTasks.Add(ebicsResult);
				}

				if (EbicsTasks.Count > 0)
				{
					ProcessEbicsTasks();
				}

				return this.aqy.Task;
			}
			else
			{
				aqy.TrySetResult(false);
				return this.aqy.Task;
			}
		}

		public Task<bool> ChangeAuthCryptKeysForAccount(AccountEntity account, string authPassword, string signPassword)
		{
			if (account == null)
			{
				return this.arf.Task;
			}

			this.EbicsTransactionMode = EbicsTransactionMode.HCA;
			this.EbicsTasks = new List<pelratix.Task>();

			this.arf = new TaskCompletionSource<bool>();

			if (string.IsNullOrEmpty(authPassword) || string.IsNullOrEmpty(signPassword))
			{
				this.arf.TrySetResult(false);

				return this.arf.Task;
			}

			var passwordKeyResult = aqv.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out v);
			var signPasswordKeyResult = aqv.Authenticate(signPassword, KeyType.SignaturePasswordKey, out w);

			var authenticated = passwordKeyResult && signPasswordKeyResult;

			if (authenticated)
			{
				Accounts = aqw.GetAllAccounts(v, w);

				var foundaccount = Accounts?.Find(x => x.Context.PublicKeyID == account.PublicKeyID);

				if (foundaccount != null)
				{
					s = GenerateAccountKeysEnhancer.GenerateKey(KeyType.PrivateUserAuthenticationKey);
					t = GenerateAccountKeysEnhancer.GenerateKey(KeyType.PrivateUserEncryptionKey);

					var accessDto = GetEbicsAccessDtoFromAccount(foundaccount);
					var orderDetails = new EbicsOrderDetailsDto
					{
						OrderType = "HCA",
						OrderAttribute = "DZHNN",
						OrderID = string.Empty,
						OrderParameters = null
					};
					var orderData = new EbicsOrderdataDto
					{
						DataBase64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(OrderDataProvider.GetHCAOrderData(foundaccount, s, t)))
					};
					var ebicsTask = new EbicsDto(orderDetails, orderData);
					var ebicsTaskResult = SendOrder(accessDto, ebicsTask);


					EbicsTasks.Add(ebicsTaskResult);
				}

				if (EbicsTasks.Count > 0)
				{
					ProcessEbicsTasks();
				}

				return this.arf.Task;
			}
			else
			{
				arf.TrySetResult(false);
				return this.arf.Task;
			}
		}

		public Task<bool> ChangeSignKeyForAccount(AccountEntity account, string authPassword, string signPassword)
		{
			if (account == null)
			{
				return this.l.Task;
			}

			this.EbicsTransactionMode = EbicsTransactionMode.PUB;
			this.EbicsTasks = new List<pelratix.Task>();

			this.l = new TaskCompletionSource<bool>();

			if (string.IsNullOrEmpty(authPassword) || string.IsNullOrEmpty(signPassword))
			{
				this.l.TrySetResult(false);

				return this.l.Task;
			}

			var passwordKeyResult = aqv.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out v);
			var signPasswordKeyResult = aqv.Authenticate(signPassword, KeyType.SignaturePasswordKey, out w);

			var authenticated = passwordKeyResult && signPasswordKeyResult;

			if (authenticated)
			{
				this.Accounts = aqw.GetAllAccounts(v, w);

				var foundaccount = Accounts?.Find(x => x.Context.PublicKeyID == account.PublicKeyID);

				if (foundaccount != null)
				{
					u = GenerateAccountKeysEnhancer.GenerateKey(KeyType.PrivateUserSignatureKey);

					var accessDto = GetEbicsAccessDtoFromAccount(foundaccount);
					var orderDetails = new EbicsOrderDetailsDto
					{
						OrderType = "PUB",
						OrderAttribute = "DZHNN",
						OrderID = string.Empty,
						OrderParameters = null
					};
					var orderData = new EbicsOrderdataDto
					{
						DataBase64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(OrderDataProvider.GetPUBOrderData(foundaccount, u)))
					};
					var ebicsTask = new EbicsDto(orderDetails, orderData);
					var ebicsTaskResult = SendOrder(accessDto, ebicsTask);


					EbicsTasks.Add(ebicsTaskResult);
				}

				if (EbicsTasks.Count > 0)
				{
					ProcessEbicsTasks();
				}

				return this.l.Task;
			}
			else
			{
				l.TrySetResult(false);
				return this.l.Task;
			}
		}

		private static CallbackKeytype ExtractOTransactionPahniRetCode(CFCallbackData ebicsCallbackData)
		{
			if (ebicsCallbackData?.CallbackItemVector != null)
			{
				return ebicsCallbackData
					.CallbackItemVector
					.Where(x => x.EntityNodeName == "TransactionPhaseReturnCode" && x.ValueAsStringArray.Length == 1)
					.Select(pahniRetCode => (CallbackKeytype)(int.Parse(pahniRetCode.ValueAsStringArray[0])))
					.FirstOrDefault();
			}

			return CallbackKeytype.Undefined;
		}
	}
}
