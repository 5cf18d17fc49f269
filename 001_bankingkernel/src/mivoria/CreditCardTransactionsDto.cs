using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
    /// <summary>
    /// Sending transfer details for a credit card transaction
    /// </summary>
    public class CreditCardTransactionsDto : DtoBase
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public CreditCardTransactionsDto()
        {
            // ClassName holds this type's name as a literal string. CreditCardTransactions starts
            // as an empty list, so a new instance has no null list there.
            ClassName = "CreditCardTransactionsDto";
        }

        /// <summary>
        /// Transaction details of the credit card transaction
        /// </summary>
        [JsonProperty(PropertyName="creditCardTransactions")]
        public List<CreditCardTransactionDto> CreditCardTransactions { get; set; } = new List<CreditCardTransactionDto>();

        /// <summary>
        /// 2.2.7.21 cardNumber
        /// </summary>
        [JsonProperty(PropertyName="cardNumber")]
        public string CardNumber { get; set; }

        /// <summary>
        /// 2.2.7.9 cardAccountNumber
        /// </summary>
        [JsonProperty(PropertyName="cardAccountNumber")]
        public string CardAccountNumber { get; set; }

        /// <summary>
        /// 2.2.7.20 customerNumber
        /// </summary>
        [JsonProperty(PropertyName="customerNumber")]
        public string CustomerNumber { get; set; }

        /// <summary>
        /// 2.2.7.2 balanceAmount
        /// </summary>
        [JsonProperty(PropertyName="balanceAmount")]
        public AmountDto BalanceAmount { get; set; }

        /// <summary>
        /// 2.2.7.3 balanceDateTime
        /// </summary>
        [JsonProperty(PropertyName="balanceDateTime")]
        public DateTimeDto BalanceDateTime { get; set; }

        /// <summary>
        /// date of the last settlement
        /// </summary>
        [JsonProperty(PropertyName="lastSettlementDate")]
        public DateTimeDto LastSettlementDate { get; set; }

        /// <summary>
        /// date of expected settlement
        /// </summary>
        [JsonProperty(PropertyName="expectedSettlementDate")]
        public DateTimeDto ExpectedSettlementDate { get; set; }

        /// <summary>
        /// Number of existing transactions of the credit card. The maximum number of transactions is limited to 1000
        /// </summary>
        [JsonProperty(PropertyName="countTransactions")]
        public long CountTransactions { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // The transaction list and CountTransactions are left out of the text.
            // CountTransactions is not derived from the list in this class, so the two can differ.
            // The limit of 1000 named on CountTransactions is not checked here.
            string retval = "";
            retval += base.ToString() + "   ";
            if (CardNumber != null && CardNumber.Length > 0)
            {
                retval += CardNumber + "   ";
            }
            if (CardAccountNumber != null && CardAccountNumber.Length > 0)
            {
                retval += CardAccountNumber + "   ";
            }
            if (CustomerNumber != null && CustomerNumber.Length > 0)
            {
                retval += CustomerNumber + "   ";
            }
            if (BalanceAmount != null)
            {
                retval += BalanceAmount.ToString() + "   ";
            }
            // Dates are appended through their own ToString in this order: balance, last
            // settlement, expected settlement. A null date is skipped, so positions shift.
            if (BalanceDateTime != null)
            {
                retval += BalanceDateTime.ToString() + "   ";
            }
            if (LastSettlementDate != null)
            {
                retval += LastSettlementDate.ToString() + "   ";
            }
            if (ExpectedSettlementDate != null)
            {
                retval += ExpectedSettlementDate.ToString() + "   ";
            }
            return retval;
        }
    }
}
