/*
 * Builds and queues the EBICS requests that fetch details of a bank order (order type HVT), add a
 * signature to it (HVE) or cancel it (HVS). Every entry point follows the same steps. It records
 * the operation in _currentMode, replaces _unsentTasks and the matching TaskCompletionSource, and
 * checks the passwords through _authenticator. It then finds the order's account among those from
 * _accountProvider, wraps an EbicsDto in a task via CreateTask and calls ExecuteTransaction. Any
 * failed check completes the returned task at once with an empty or false result. Because this
 * state lives in shared fields, a new call replaces the mode, queue and completion source of any
 * call still in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Models;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using mivoria;
using pelratix;

namespace UMappe.Services.EbicsTransaction
{
    public partial class EbicsTransactionManager : IEbicsTransactionManager, IClientCFConnector
    {
        /// <summary>
        /// Requests the order details for one bank order and returns a task for the resulting list.
        /// Only the authentication password is checked here. If a request is queued, the returned
        /// task is still pending when this method returns, because nothing here sets its result on
        /// that path.
        /// </summary>
        public Task<List<BankOrderInfoEntity>> ObtainOrderInfos(BankOrderEntity bankOrder, string authPassword)
        {
            _currentMode = EbicsTransactionMode.DownloadOrderInfos;

            // A fresh source is created before any check, so even the early exits return a task
            // from this call and not one left by an earlier call.
            hvtResponseCompletionSource = new TaskCompletionSource<List<BankOrderInfoEntity>>();

            _unsentTasks = new List<pelratix.Task>();

            if (!string.IsNullOrEmpty(authPassword))
            {
                // On success, the authentication key from the out parameter is the only key passed
                // on to load the accounts.
                var authenticated =
                    _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey,
                        out var authenticationKey);

                if (!authenticated)
                {
                    hvtResponseCompletionSource.TrySetResult(new List<BankOrderInfoEntity>());

                    return hvtResponseCompletionSource.Task;
                }

                // A null order returns here after a successful check, without a result being set
                // on the source.
                if (bankOrder == null) return hvtResponseCompletionSource.Task;

                _accounts = _accountProvider.GetAllAccounts(authenticationKey);

                // The order is matched to its account through FkAccountEntity. If no account
                // matches, nothing is queued and the empty-list branch below completes the task.
                var account = _accounts?.Find(a => a.Id == bankOrder.FkAccountEntity);

                if (account != null)
                {
                    var access = CreateMembershipAccess(account);

                    // The download id depends on whether the order reports that details are
                    // available, so the request asks for different data in each case.
                    var ebicsOrderDataDownloadOrderId =
                        bankOrder.OrderDetailsAvailable
                            ? "xml_order_details" 
                            : "xml_orderid_OrderDetails_notAvailable";

                    // The partner ID defaults to the account's own partner. It is replaced by the
                    // originator's PartnerID when one is given, for example for an order placed by
                    // another partner.
                    var ebicsOrderPartnerId = account.Context.PartnerId;

                    if (bankOrder.OriginatorInfo != null &&
                        !string.IsNullOrEmpty(bankOrder.OriginatorInfo.PartnerID))
                    {
                        ebicsOrderPartnerId = bankOrder.OriginatorInfo.PartnerID;
                    }

                    var ebicsOrderParameters = new EbicsOrderParametersDto
                    {
                        NodeName = "xml_order_params"
                    };

                    var orderType = new EbicsKeyValuePairDto(
                        "xml_OrderParams_PositionItem_Label_OrderType",
                        bankOrder.OrderType
                    );

                    var partnerID = new EbicsKeyValuePairDto(
                        "xml_OrderParam_PositionItem_Label_PartnerID",
                        ebicsOrderPartnerId
                    );

                    var orderID = new EbicsKeyValuePairDto(
                        "xml_OrderParams_PositionItem_Label_OrderID",
                        bankOrder.OrderID
                    );

                    // The segment entry has an empty value and carries its data in three
                    // attributes: the download id chosen above, plus two segment attributes that
                    // are both set to 1.
                    var ebicsOrderDataDownloadSegment = new EbicsKeyValuePairDto(
                        "xml_OrderParams_PositionItem_Label_OrderDataDownloadSegment",
                        string.Empty
                    ) {
                        Attributes = new List<EbicsKeyValuePairDto>()
                        {
                            new EbicsKeyValuePairDto(
                                "xml_OrderAttributes_Params_Key_OrderDataDownloadId",
                                ebicsOrderDataDownloadOrderId
                            ),
                            new EbicsKeyValuePairDto(
                                "xml_OrderAttributes_Params_Key_OrderDataDownloadSegment",
                                "1"
                            ),
                            new EbicsKeyValuePairDto(
                                "xml_OrderAttributes_Params_Key_OrderDataDownloadSegments",
                                "1"
                            )
                        }
                    };

                    // The list holds the partner, the order type, the order ID and then the
                    // segment entry, in that order, regardless of the order in which they were
                    // created.
                    ebicsOrderParameters.KeyValuePairs = new List<EbicsKeyValuePairDto>()
                    {
                        partnerID,
                        orderType,
                        orderID,
                        ebicsOrderDataDownloadSegment
                    };

                    // The outer request is always of type HVT; the order's own type travels only
                    // inside the parameters.
                    var ebicsOrderDetails = new EbicsOrderDetailsDto
                    {
                        OrderType = "HVT",
                        OrderAttribute = "DZHNN",
                        OrderParameters = ebicsOrderParameters
                    };

                    // The order data is left empty because this request only downloads.
                    var ebicsOrderData = new EbicsOrderdataDto();

                    var ebicsDto = new EbicsDto(ebicsOrderDetails, ebicsOrderData);

                    var request = CreateTask(access, ebicsDto);

                    _unsentTasks.Add(request);
                }

                // ExecuteTransaction runs only when a request was queued. Otherwise, for example
                // when the account was not found, the task completes with an empty list.
                if (_unsentTasks.Count > 0)
                {
                    ExecuteTransaction();
                }
                else
                {
                    hvtResponseCompletionSource.TrySetResult(new List<BankOrderInfoEntity>());
                }
            }
            else
            {
                // An empty or null authentication password skips authentication and yields an
                // empty list.
                hvtResponseCompletionSource.TrySetResult(new List<BankOrderInfoEntity>());
            }

            return hvtResponseCompletionSource.Task;
        }

        /// <summary>
        /// Adds a signature to one order by calling Sign with sign set to true.
        /// </summary>
        public Task<bool> SignOrder(BankOrderEntity bankOrder, string authPassword, string signPassword)
        {
            return Sign(bankOrder, authPassword, signPassword, true);
        }

        /// <summary>
        /// Same as SignOrder for a list of orders, handled by the list overload of Sign.
        /// </summary>
        public Task<bool> SignOrders(List<BankOrderEntity> bankOrders, string authPassword, string signPassword)
        {
            return Sign(bankOrders, authPassword, signPassword, true);
        }

        /// <summary>
        /// Cancels one order by calling Sign with sign set to false. The same passwords are
        /// required as for signing.
        /// </summary>
        public Task<bool> CancelOrder(BankOrderEntity bankOrder, string authPassword, string signPassword)
        {
            return Sign(bankOrder, authPassword, signPassword, false);
        }

        public Task<bool> CancelOrders(List<BankOrderEntity> bankOrders, string authPassword, string signPassword)
        {
            return Sign(bankOrders, authPassword, signPassword, false);
        }


        /// <summary>
        /// Turns a hex string into bytes, two characters per byte. Only even start positions are
        /// read, so "0AFF" gives positions 0 and 2, which become 0x0A and 0xFF. An odd length makes
        /// the last Substring call throw.
        /// </summary>
        private static byte[] StringToByteArray(string v)
        {
            var s = v;

            return Enumerable.Range(0, s.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(s.Substring(x, 2), 16))
                .ToArray();
        }

        /// <summary>
        /// Like Sign, but it first turns the hex digest into Base64 and completes with a string
        /// rather than a bool. An empty string is the result of every failure path here.
        /// </summary>
        public Task<string> GetSignedOrderHashForBankOrder(BankOrderEntity bankOrder, string authPassword,
            string signPassword, bool sign)
        {
            // Returns the task of the current source before it is replaced, so a null order gets
            // whatever task an earlier call left in that field.
            if (bankOrder == null) return hveSignatureTresholdAmountInSmallestCurrencyUnitRequestCompletionSource.Task;

            _currentMode = EbicsTransactionMode.SignOrderHash;

            _unsentTasks = new List<pelratix.Task>();

            hveSignatureTresholdAmountInSmallestCurrencyUnitRequestCompletionSource = new TaskCompletionSource<string>();

            // Both passwords must be non-empty. Either one missing completes the task with an
            // empty string.
            if (!string.IsNullOrEmpty(authPassword) && !string.IsNullOrEmpty(signPassword))
            {
                // Both checks always run, because they are separate statements; their results are
                // combined afterwards.
                var authOk = _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey,
                    out var authenticationKey);
                var signOk = _authenticator.Authenticate(signPassword, KeyType.SignaturePasswordKey,
                    out var signingKey);

                var passwords = authOk && signOk;

                if (passwords)
                {
                    // The accounts are loaded with both keys, unlike in ObtainOrderInfos, which
                    // passes only the authentication key.
                    _accounts = _accountProvider.GetAllAccounts(authenticationKey, signingKey);

                    var account = _accounts.Find(a => a.Id == bankOrder.FkAccountEntity);

                    var orderInTransaction = account != null;

                    if (orderInTransaction)
                    {
                        var access = CreateMembershipAccess(account);

                        // The parameter node name follows the sign flag, so signing and cancelling
                        // produce differently named XML.
                        var ebicsOrderParameters = new EbicsOrderParametersDto
                        {
                            NodeName = sign ? "xml_order_sign_params" : "xml_order_cancel_params"
                        };

                        // Here the partner ID always comes from the account, with no originator
                        // override.
                        ebicsOrderParameters.KeyValuePairs.Add(
                            new EbicsKeyValuePairDto(
                                "xml_OrderParam_PositionItem_Label_PartnerID",
                                account.Context.PartnerId
                            ));

                        ebicsOrderParameters.KeyValuePairs.Add(new EbicsKeyValuePairDto(
                            "xml_OrderParams_PositionItem_Label_OrderType",
                            bankOrder.OrderType
                        ));

                        ebicsOrderParameters.KeyValuePairs.Add(new EbicsKeyValuePairDto(
                            "xml_OrderParams_PositionItem_Label_OrderID",
                            bankOrder.OrderID
                        ));

                        // Order type HVE is used to sign and HVS to cancel. The order ID is left
                        // empty because the target order is named in the parameters.
                        var ebicsOrderDetails = new EbicsOrderDetailsDto()
                        {
                            OrderType = sign ? "HVE" : "HVS",
                            OrderAttribute = "DZHNN",
                            OrderID = string.Empty,
                            OrderParameters = ebicsOrderParameters
                        };

                        var ebicsOrderData = new EbicsOrderdataDto();

                        // DataDigest is read as hex and re-encoded, so a hex digest "0AFF" is sent
                        // as the Base64 text "Cv8=".
                        var hexstring = StringToByteArray(bankOrder.DataDigest);

                        ebicsOrderData.DataBase64 = Convert.ToBase64String(hexstring);

                        var ebicsDto = new EbicsDto(ebicsOrderDetails, ebicsOrderData);

                        var request = CreateTask(access, ebicsDto);

                        _unsentTasks.Add(request);
                    }

                    // If no account matched, nothing was queued, and the task completes with an
                    // empty string instead of starting a transaction.
                    if (_unsentTasks.Count > 0)
                    {
                        ExecuteTransaction();
                    }
                    else
                    {
                        hveSignatureTresholdAmountInSmallestCurrencyUnitRequestCompletionSource.TrySetResult(string.Empty);
                    }
                }
                else
                {
                    hveSignatureTresholdAmountInSmallestCurrencyUnitRequestCompletionSource.TrySetResult(string.Empty);
                }
            }
            else
            {
                hveSignatureTresholdAmountInSmallestCurrencyUnitRequestCompletionSource.TrySetResult(string.Empty);
            }

            return hveSignatureTresholdAmountInSmallestCurrencyUnitRequestCompletionSource.Task;
        }


        /// <summary>
        /// Shared path for signing (sign true) and cancelling (sign false) one order. The bool task
        /// stays pending after a request is queued, and it completes with false when any check
        /// fails.
        /// </summary>
        Task<bool> Sign(BankOrderEntity bankOrder, string authPassword, string signPassword, bool sign)
        {
            // A null order returns the existing source's task before the mode or queue is touched.
            if (bankOrder == null) return hveSignatureRequestCompletionSource.Task;

            // The mode is set before anything is queued, so it names the pending operation for the
            // rest of the class.
            _currentMode = (sign ? EbicsTransactionMode.SignOrder : EbicsTransactionMode.CancelOrder);

            _unsentTasks = new List<pelratix.Task>();

            hveSignatureRequestCompletionSource = new TaskCompletionSource<bool>();

            if (!string.IsNullOrEmpty(authPassword) && !string.IsNullOrEmpty(signPassword))
            {
                var authOk = _authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey,
                    out var authenticationKey);
                var signOk = _authenticator.Authenticate(signPassword, KeyType.SignaturePasswordKey,
                    out var signingKey);

                var passwords = authOk && signOk;

                if (passwords)
                {
                    _accounts = _accountProvider.GetAllAccounts(authenticationKey, signingKey);

                    var account = _accounts.Find(a => a.Id == bankOrder.FkAccountEntity);

                    var orderInTransaction = account != null;

                    if (orderInTransaction)
                    {
                        var access = CreateMembershipAccess(account);

                        // These node names differ from the ones in GetSignedOrderHashForBankOrder,
                        // so the two methods build differently shaped parameters.
                        var ebicsOrderParameters = new EbicsOrderParametersDto
                        {
                            NodeName = sign ? "xml_order_single_sign_repl" : "xml_order_single_cancel_repl"
                        };

                        // As in ObtainOrderInfos, a non-empty originator PartnerID takes
                        // precedence over the account's partner.
                        var partnerId = account.Context.PartnerId;

                        if (bankOrder.OriginatorInfo != null &&
                            !string.IsNullOrEmpty(bankOrder.OriginatorInfo.PartnerID))
                        {
                            partnerId = bankOrder.OriginatorInfo.PartnerID;
                        }

                        ebicsOrderParameters.KeyValuePairs.Add(
                            new EbicsKeyValuePairDto(
                                "xml_OrderParam_PositionItem_Label_PartnerID",
                                partnerId
                            ));

                        ebicsOrderParameters.KeyValuePairs.Add(new EbicsKeyValuePairDto(
                            "xml_OrderParams_PositionItem_Label_OrderType",
                            bankOrder.OrderType
                        ));

                        ebicsOrderParameters.KeyValuePairs.Add(new EbicsKeyValuePairDto(
                            "xml_OrderParams_PositionItem_Label_OrderID",
                            bankOrder.OrderID
                        ));

                        var ebicsOrderDetails = new EbicsOrderDetailsDto()
                        {
                            OrderType = sign ? "HVE" : "HVS",
                            OrderAttribute = "DZHNN",
                            OrderID = string.Empty,
                            OrderParameters = ebicsOrderParameters
                        };

                        // DataDigest is passed on unchanged here, without the hex-to-Base64 step
                        // that GetSignedOrderHashForBankOrder applies. So it must already be in
                        // the form that DataBase64 expects.
                        var ebicsOrderData = new EbicsOrderdataDto
                        {
                            DataBase64 = bankOrder.DataDigest
                        };

                        var ebicsDto = new EbicsDto(ebicsOrderDetails, ebicsOrderData);

                        var request = CreateTask(access, ebicsDto);

                        _unsentTasks.Add(request);
                    }

                    // The transaction starts only if the account lookup queued a request.
                    // Otherwise the task completes with false.
                    if (_unsentTasks.Count > 0)
                    {
                        ExecuteTransaction();
                    }
                    else
                    {
                        hveSignatureRequestCompletionSource.TrySetResult(false);
                    }
                }
                else
                {
                    hveSignatureRequestCompletionSource.TrySetResult(false);
                }
            }
            else
            {
                hveSignatureRequestCompletionSource.TrySetResult(false);
            }

            return hveSignatureRequestCompletionSource.Task;
        }
    }
}
