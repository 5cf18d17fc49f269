/*
 * Describes a credit card's current position: card, card-account and customer numbers as strings,
 * a balance with its timestamp, available credit, open authorizations, the credit limit and an
 * expected settlement date. Amounts and dates are nested DtoBase subclasses that the
 * className-based converter rebuilds as their own types. ToString writes every populated field in
 * declaration order.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class CreditCardBalanceDto : DtoBase
    {
        public CreditCardBalanceDto()
        {
            // Sets the discriminator value that the DtoBase converter uses to create this class
            // from JSON.
            this.ClassName = "CreditCardBalanceDto";
        }

        /// <summary>
        /// The card number is held as a string, so leading zeros and separators pass through
        /// serialization unchanged.
        /// </summary>
        [JsonProperty("cardNumber")]
        public string CardNumber {get;set;}
        [JsonProperty("cardAccountNumber")]
        public string CardAccountNumber {get;set;}
        [JsonProperty("customerNumber")]
        public string CustomerNumber {get;set;}
        [JsonProperty("balanceAmount")]
        public AmountDto BalanceAmount {get;set;}
        [JsonProperty("balanceDateTime")]
        public DateTimeDto BalanceDateTime {get;set;}
        [JsonProperty("availableCreditAmount")]
        public AmountDto AvailableCreditAmount {get;set;}
        [JsonProperty("totalOpenAuthorizationsAmount")]
        public AmountDto TotalOpenAuthorizationsAmount {get;set;}
        [JsonProperty("creditLimitAmount")]
        public AmountDto CreditLimitAmount {get;set;}
        [JsonProperty("expectedSettlementDate")]
        public DateTimeDto ExpectedSettlementDate {get;set;}

        /// <summary>
        /// Starts from DtoBase's empty string plus three spaces. It adds the three identifiers when
        /// non-empty, then each non-null amount or date through its own ToString, with three spaces
        /// after each. With only CardNumber "C" and a BalanceAmount whose AmountStr is "100,00",
        /// the result is "   C   " + "   100,00   " + "   ".
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.CardNumber != null && this.CardNumber.Length > 0)
            {
                ret = ret + this.CardNumber;
                ret = ret + "   ";
            }
            if (this.CardAccountNumber != null && this.CardAccountNumber.Length > 0)
            {
                ret = ret + this.CardAccountNumber;
                ret = ret + "   ";
            }
            if (this.CustomerNumber != null && this.CustomerNumber.Length > 0)
            {
                ret = ret + this.CustomerNumber;
                ret = ret + "   ";
            }
            if (this.BalanceAmount != null)
            {
                ret = ret + this.BalanceAmount.ToString();
                ret = ret + "   ";
            }
            if (this.BalanceDateTime != null)
            {
                ret = ret + this.BalanceDateTime.ToString();
                ret = ret + "   ";
            }
            if (this.AvailableCreditAmount != null)
            {
                ret = ret + this.AvailableCreditAmount.ToString();
                ret = ret + "   ";
            }
            if (this.TotalOpenAuthorizationsAmount != null)
            {
                ret = ret + this.TotalOpenAuthorizationsAmount.ToString();
                ret = ret + "   ";
            }
            if (this.CreditLimitAmount != null)
            {
                ret = ret + this.CreditLimitAmount.ToString();
                ret = ret + "   ";
            }
            if (this.ExpectedSettlementDate != null)
            {
                ret = ret + this.ExpectedSettlementDate.ToString();
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
