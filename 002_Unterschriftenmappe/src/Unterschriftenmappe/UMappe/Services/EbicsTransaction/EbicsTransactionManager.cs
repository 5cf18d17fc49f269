using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Helpers.Crypto.Constants;
using UMappe.Models;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using mivoria;
using pelratix;

namespace UMappe.Services.EbicsTransaction
{
    public partial class EbicsTransactionManager : IEbicsTransactionManager, IClientCFConnector
    {
        List<pelratix.Task> Tasks { get => n; set => n = value; }

        public Task<List<BankOrderInfoEntity>> ObtainOrderInfos(BankOrderEntity bankOrder, string authPassword)
        {
            TransactionMode = EbicsTransactionMode.DownloadOrderInfos;

            ara = new TaskCompletionSource<List<BankOrderInfoEntity>>();

            Tasks = new List<pelratix.Task>();

            if (!string.IsNullOrEmpty(authPassword))
            {
                var authenticated =
                    aqv.Authenticate(authPassword, KeyType.AuthenticationPasswordKey,
                        out var authenticationKey);

                if (!authenticated)
                {
                    ara.TrySetResult(new List<BankOrderInfoEntity>());

                    return ara.Task;
                }

                if (bankOrder == null) return ara.Task;

                Accounts = aqw.GetAllAccounts(authenticationKey);

                var account = Accounts?.Find(a => a.Oid == bankOrder.OriginAccountOid);

                if (account != null)
                {
                    var access = AccessFromAccount(account);

                    var ebicsOrderDataDownloadOrderId =
                        bankOrder.OrderDetailsAvailable
                            ? "xml_order_details" 
                            : "xml_orderid_OrderDetails_notAvailable";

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

                    ebicsOrderParameters.KeyValuePairs = new List<EbicsKeyValuePairDto>()
                    {
                        partnerID,
                        orderType,
                        orderID,
                        ebicsOrderDataDownloadSegment
                    };

                    var ebicsOrderDetails = new EbicsOrderDetailsDto
                    {
                        OrderType = "DSZ",
                        OrderAttribute = "DOWN",
                        OrderParameters = ebicsOrderParameters
                    };

                    var ebicsOrderData = new EbicsOrderdataDto();

                    var ebicsDto = new EbicsDto(ebicsOrderDetails, ebicsOrderData);

                    var request = PerformXmlPost(access, ebicsDto);

                    Tasks.Add(request);
                }

                if (Tasks.Count > 0)
                {
                    EndTransaction();
                }
                else
                {
                    ara.TrySetResult(new List<BankOrderInfoEntity>());
                }
            }
            else
            {
                ara.TrySetResult(new List<BankOrderInfoEntity>());
            }

            return ara.Task;
        }

        public Task<bool> SignOrder(BankOrderEntity bankOrder, string authPassword, string signPassword)
        {
            return Sign(bankOrder, authPassword, signPassword, true);
        }

        public Task<bool> SignOrders(List<BankOrderEntity> bankOrders, string authPassword, string signPassword)
        {
            return Sign(bankOrders, authPassword, signPassword, true);
        }

        public Task<bool> CancelOrder(BankOrderEntity bankOrder, string authPassword, string signPassword)
        {
            return Sign(bankOrder, authPassword, signPassword, false);
        }

        public Task<bool> CancelOrders(List<BankOrderEntity> bankOrders, string authPassword, string signPassword)
        {
            return Sign(bankOrders, authPassword, signPassword, false);
        }


        private static byte[] StringToByteArray(string v)
        {
            var s = v;

            return Enumerable.Range(0, s.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(s.Substring(x, 2), 16))
                .ToArray();
        }

        public Task<string> GetSignedOrderHashForBankOrder(BankOrderEntity bankOrder, string authPassword,
            string signPassword, bool sign)
        {
            if (bankOrder == null) return m.Task;

            TransactionMode = EbicsTransactionMode.SignOrderHash;

            Tasks = new List<pelratix.Task>();

            m = new TaskCompletionSource<string>();

            if (!string.IsNullOrEmpty(authPassword) && !string.IsNullOrEmpty(signPassword))
            {
                var authOk = aqv.Authenticate(authPassword, KeyType.AuthenticationPasswordKey,
                    out var authenticationKey);
                var signOk = aqv.Authenticate(signPassword, KeyType.SignaturePasswordKey,
                    out var signingKey);

                var passwords = authOk && signOk;

                if (passwords)
                {
                    Accounts = aqw.GetAllAccounts(authenticationKey, signingKey);

                    var account = Accounts.Find(a => a.Oid == bankOrder.OriginAccountOid);

                    var orderInTransaction = account != null;

                    if (orderInTransaction)
                    {
                        var access = AccessFromAccount(account);

                        var ebicsOrderParameters = new EbicsOrderParametersDto
                        {
                            NodeName = sign ? "xml_order_sign_params" : "xml_order_cancel_params"
                        };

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

                        var ebicsOrderDetails = new EbicsOrderDetailsDto()
                        {
                            OrderType = sign ? "xml_order_single_sign" : "xml_order_single_cancel_repo",
                            OrderAttribute = "DZHNN",
                            OrderID = string.Empty,
                            OrderParameters = ebicsOrderParameters
                        };

                        var ebicsOrderData = new EbicsOrderdataDto();

                        var hexstring = StringToByteArray(bankOrder.DataDigest);

                        ebicsOrderData.DataBase64 = Convert.ToBase64String(hexstring);

                        var ebicsDto = new EbicsDto(ebicsOrderDetails, ebicsOrderData);

                        var request = PerformXmlPost(access, ebicsDto);

                        Tasks.Add(request);
                    }

                    if (Tasks.Count > 0)
                    {
                        EndTransaction();
                    }
                    else
                    {
                        m.TrySetResult(string.Empty);
                    }
                }
                else
                {
                    m.TrySetResult(string.Empty);
                }
            }
            else
            {
                m.TrySetResult(string.Empty);
            }

            return m.Task;
        }


        Task<bool> Sign(BankOrderEntity bankOrder, string authPassword, string signPassword, bool sign)
        {
            if (bankOrder == null) return arb.Task;

            TransactionMode = (sign ? EbicsTransactionMode.SignOrder : EbicsTransactionMode.CancelOrder);

            Tasks = new List<pelratix.Task>();

            arb = new TaskCompletionSource<bool>();

            if (!string.IsNullOrEmpty(authPassword) && !string.IsNullOrEmpty(signPassword))
            {
                var authOk = aqv.Authenticate(authPassword, KeyType.AuthenticationPasswordKey,
                    out var authenticationKey);
                var signOk = aqv.Authenticate(signPassword, KeyType.SignaturePasswordKey,
                    out var signingKey);

                var passwords = authOk && signOk;

                if (passwords)
                {
                    Accounts = aqw.GetAllAccounts(authenticationKey, signingKey);

                    var account = Accounts.Find(a => a.Oid == bankOrder.OriginAccountOid);

                    var orderInTransaction = account != null;

                    if (orderInTransaction)
                    {
                        var access = AccessFromAccount(account);

                        var ebicsOrderParameters = new EbicsOrderParametersDto
                        {
                            NodeName = sign ? "xml_order_single_sign_repl" : "xml_order_single_cancel_repl"
                        };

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
                            OrderType = sign ? "xml_order_single_sign" : "xml_order_single_cancel",
                            OrderAttribute = "DZHNN",
                            OrderID = string.Empty,
                            OrderParameters = ebicsOrderParameters
                        };

                        var ebicsOrderData = new EbicsOrderdataDto
                        {
                            DataBase64 = bankOrder.DataDigest
                        };

                        var ebicsDto = new EbicsDto(ebicsOrderDetails, ebicsOrderData);

                        var request = PerformXmlPost(access, ebicsDto);

                        Tasks.Add(request);
                    }

                    if (Tasks.Count > 0)
                    {
                        EndTransaction();
                    }
                    else
                    {
                        arb.TrySetResult(false);
                    }
                }
                else
                {
                    arb.TrySetResult(false);
                }
            }
            else
            {
                arb.TrySetResult(false);
            }

            return arb.Task;
        }
    }
}
