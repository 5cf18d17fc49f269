/*
 * Serves bank orders from memory through IBankOrdersManager instead of fetching them from
 * elsewhere. The first FetchBankOrders call builds 10,000 pseudo orders and caches them in
 * HubBankOrders; later calls return that same list. FetchBankOrderByID and FetchBankOrderInfos
 * both search this cache by OrderID, and FetchBankOrderByID reads it directly, so FetchBankOrders
 * must run first. Each order's TotalOrders sets how many info entries FetchBankOrderInfos
 * generates for it. These entries are built fresh on every call, so their amounts change between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using UMappe.Diagnostics;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.Provider;
using UMappe.Services.Manager;
using Prism.Ioc;
using Prism;

namespace UMappe.Testing
{
    public class BankOrdersManagerMock : IBankOrdersManager
    {
        private List<BankOrderEntity> _bankOrders;

        /// <summary>
        /// Null until the first FetchBankOrders call fills it; FetchBankOrderByID dereferences it
        /// without a null check.
        /// </summary>
        private List<BankOrderEntity> HubBankOrders
        {
            get => _bankOrders;
            set => _bankOrders = value;
        }

        private readonly string _lastFKPErrors;

        /// <summary>
        /// Builds the whole order set in one pass; every order shares the same digest, size,
        /// account info and originator apart from the timestamp.
        /// </summary>
        private List<BankOrderEntity> CreatePseudoHBCIOrders()
        {
            List<BankOrderEntity> orders = new List<BankOrderEntity>();
            // The fixed seed gives the same order types, counts, marks and signer numbers on every
            // run, as long as the account list and order-type table stay the same.
            Random rnd = new Random(42);
            // totalDays comes out as 3, so GetRandomTime places every timestamp on one of the
            // three days before today.
            DateTime firstDate = DateTime.Today - TimeSpan.FromDays(3);
            TimeSpan spanBetweenFirstAndLast = DateTime.Today - firstDate;
            int totalDays = (int)spanBetweenFirstAndLast.Days;

            List<AccountEntity> accounts = new List<AccountEntity>();
            // If resolving the provider or loading accounts throws, the error is traced and
            // accounts stays empty. Each order then gets a new random Guid as its account key and
            // the Hbci interface.
            try
            {
                accounts = PrismApplicationBase.Current.Container.Resolve<IAccountProvider>().GetAllAccounts();
            }
            catch (Exception exc)
            {
                Trace.TraceError(exc);
            }

            for (int i = 0; i < 10000; i++)
            {
                string myOrderId = "ORDER" + i.ToString();
                AccountEntity account =
                    accounts.Count > 0 ? accounts[rnd.Next(0, accounts.Count)] : null;
                Guid? id = account?.Id;
                // FKP accounts get Both or Hbci with equal odds; every other account, or no
                // account, gets Hbci.
                BankInterface bankInterface = account != null && account.Origin== Origin.FKP
                    ? ((rnd.Next(2) == 1) ? BankInterface.Both : BankInterface.Hbci)
                    : BankInterface.Hbci;

                var pair = BankOrderTypes.OrderTypes
                                                                 .ElementAt(rnd.Next(0, BankOrderTypes.OrderTypes.Count));
                string orderType = pair.Key;

                // The upper bound is exclusive, so this yields 1 to 9. PseudoFetchBankOrderInfos
                // creates that many info entries.
                int totalOrders = rnd.Next(1, 10);
                DateTime timestamp = GetRandomTime(rnd, firstDate, totalDays);
                // 0 to 2 signatures are done, and required signatures are always five more than
                // that.
                int signerCount = rnd.Next(3);
                int markRoll = rnd.Next(10);
                // markRoll is 0 to 9: values 0–7 give CDD (80%), 9 gives SEPA and 8 gives NON_SEPA
                // (10% each).
                string myObjectType = (markRoll < 8) ? "CDD" : ((markRoll == 9) ? "SEPA" : "NON_SEPA");

                // TotalAmount is 1.75 times the loop index, formatted in the "en" culture. For
                // example, i = 3 gives "5.25" and i = 4 gives "7".
                var o = new BankOrderEntity
                {
                    FkAccountEntity = id ?? Guid.NewGuid(),
                    OrderType = orderType,
                    OrderID = myOrderId,
                    DataDigest = "ALEUdhb8sd90f9JKD879njd6s3DG78bvDB78iuy7ydIUHJDHdb7t6bDebdBDYbA==",
                    DataDigestSignatureVersion = "000",
                    OrderDataAvailable = true,
                    OrderDataSize = 1478645,
                    OrderDetailsAvailable = false,
                    TotalOrders = totalOrders,
                    TotalAmount = (0 != i) ?  (1.75 * i).ToString(System.Globalization.CultureInfo.GetCultureInfo("en")) : "0,00",
                    Currency = "EUR",
                    FirstOrderOrderPartyInfo = "ACME",
                    NumberOfDoneSignatures = signerCount,
                    NumberOfRequiredSignatures = signerCount + 5,
                    ReadyToBeSigned = true,
                    InterfaceOrigin = bankInterface,
                    Markiert = myObjectType,
                    AccountInfo = new AccountInfoEntity
                    {
                        AccountNumber = "DE12500105170000000001",
                        AccountNumberIsInternational = true,
                        BankCode = "GENODEM1BTF",
                        BankCodeIsInternational = true
                    },
                    OriginatorInfo = new OriginatorInfoEntity
                    {
                        PartnerID = "PARTNER-REGION-01",
                        UserID = "TESTUSER",
                        Name = "ERIKA BEISPIEL",
                        Timestamp = timestamp.Ticks
                    }
                };
                // With zero signers the list stays null, and the loop below does not run, so Add
                // is never reached on null.
                o.Signers = (0 == signerCount) ? null : new List<SignerInfoEntity>();

                for (int j = 1; j <= signerCount; j++)
                {
                    o.Signers.Add(new SignerInfoEntity
                    {
                        PartnerID = "PARTNER-REGION-01",
                        UserID = "USER00",
                        Name = "Unterzeichner " + (j).ToString(),
                        Timestamp = 1546387200L,
                        AuthorisationLevel = "ES"
                    });
                }
                orders.Add(o);
            }
            return orders;
        }

        private IEnumerable<BankOrderInfoEntity> PseudoFetchBankOrderInfos(string orderID)
        {
            // Matches OrderID ordinally (exact, case-sensitive). An unknown ID leaves order null,
            // the loop condition fails at once, and an empty list is returned.
            var order = HubBankOrders.FirstOrDefault(x => (0 == string.CompareOrdinal(x.OrderID, orderID)));

            List<BankOrderInfoEntity> myList = new List<BankOrderInfoEntity>();
            // Unseeded, so amounts differ on each call for the same order.
            Random rnd = new Random();
            for (int i = 0; null != order && i < (int)order.TotalOrders; i++)
            {
                // NextDouble is in [0, 1), so the amount lies in 0.00 to 99.99 and is formatted
                // with two decimals and a '.' separator.
                double value = rnd.NextDouble() * 100;
                BankOrderInfoEntity info = new BankOrderInfoEntity
                             {
                                 Amount = value.ToString("F2",System.Globalization.CultureInfo.GetCultureInfo("en")),
                                 Currency = "EUR",
                                 Credit = false,
                                 ExecutionDate = DateTime.Today.Ticks,
                                 Description = string.Format("BankOrderInfo Number {0}",i),
                                 AccountInfos = new List<AccountInfoEntity> 
                                 { 
                                     new AccountInfoEntity
                                     {
                                         AccountNumber = "DE12500105170000000002",
                                         AccountNumberIsInternational = true,
                                         BankCode = "MARKDEF1101",
                                         BankCodeIsInternational = true,
                                         AccountHolder = "ACME Softwaretechnik u.Datenbearbeitung GmbH",
                                         Role = Role.Recipient
                                     },
                                     new AccountInfoEntity
                                     {
                                         AccountNumber = "DE12500105170000000003",
                                         AccountNumberIsInternational = true,
                                         BankCode = "HELADEF1LAN",
                                         BankCodeIsInternational = true,
                                         AccountHolder = "Graf Dracula",
                                         Role = Role.Originator
                                     }
                                 }
                             };

                myList.Add(info);
            }
            return myList;
        }

        /// <summary>
        /// Random.Next upper bounds are exclusive, so the result adds 0 to range-1 days, 0 to 22
        /// hours and 0 to 58 minutes. With range 3, start plus 2 days, 22 hours and 58 minutes is
        /// the latest possible value.
        /// </summary>
        static DateTime GetRandomTime(Random random,DateTime start, int range)
        {
            DateTime myDate = start.AddDays(random.Next(range));
            myDate = myDate.AddHours(random.Next(0, 23));
            myDate = myDate.AddMinutes(random.Next(0, 59));
            return myDate;
        }

        /// <summary>
        /// Returns the cached list itself rather than a copy, so changes a caller makes to it show
        /// up in later lookups.
        /// </summary>
        public async Task<List<BankOrderEntity>> FetchBankOrders(bool onlyMarked=false,bool onlyFKP=false)
        {
            if (null == HubBankOrders)
            {
                HubBankOrders = CreatePseudoHBCIOrders();
            }
            return HubBankOrders;
        }

        /// <summary>
        /// Returns null when no cached order has exactly this OrderID.
        /// </summary>
        public BankOrderEntity FetchBankOrderByID(string orderID)
        {
            var order = HubBankOrders.FirstOrDefault(x => (0 == string.CompareOrdinal(x.OrderID, orderID)));
            return (order);
        }

        public async Task<List<BankOrderInfoEntity>> FetchBankOrderInfos(BankOrderEntity order)
        {
            // Only order.OrderID is used, so the order must be in the cache to get any entries.
            return PseudoFetchBankOrderInfos(order.OrderID).ToList();
        }
        public string LastFKPErrors
        {
            get
            {
                return (_lastFKPErrors);
            }
        }

        /// <summary>
        /// Always reports zero new orders.
        /// </summary>
        public Task<int> CheckForNewOrdersInPushService() {
			return Task.FromResult(0);
		}
    }

}
