using Newtonsoft.Json;

namespace mivoria
{
    public class CreditCardStatementInfoBillingCodeDto : DtoBase
    {
        /// <summary>
        /// Records the type name in ClassName, inherited from DtoBase.
        /// </summary>
        public CreditCardStatementInfoBillingCodeDto()
        {
            this.ClassName = "CreditCardStatementInfoBillingCodeDto";
        }

        /// <summary>
        /// "billingCode"
        /// </summary>
        [JsonProperty("billingCode")]
        public string BillingCode { get; set; }

        /// <summary>
        /// "alreadyRetrieved"
        /// </summary>
        [JsonProperty("alreadyRetrieved")]
        public bool AlreadyRetrieved { get; set; }

        /// <summary>
        /// "billingDate"
        /// </summary>
        [JsonProperty("billingDate")]
        public DateTimeDto BillingDate { get; set; }

        /// <summary>
        /// "firstCallDate"
        /// </summary>
        [JsonProperty("firstCallDate")]
        public DateTimeDto FirstCallDate { get; set; }

        /// <summary>
        /// "billingAmount"
        /// </summary>
        [JsonProperty("billingAmount")]
        public AmountDto BillingAmount { get; set; }

        /// <summary>
        /// AlreadyRetrieved is never included; each present part is followed by three spaces.
        /// </summary>
        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            // Null and empty codes are both skipped, so no stray separator appears; e.g.
            // BillingCode "" with only BillingAmount set yields base + "   " + amount + "   ".
            if ( null != BillingCode  &&  0 < BillingCode.Length ) { s += BillingCode.ToString();  s += "   "; }
            if ( null != BillingDate ) { s += BillingDate.ToString();  s += "   "; }
            if ( null != FirstCallDate ) { s += FirstCallDate.ToString();  s += "   "; }
            if ( null != BillingAmount ) { s += BillingAmount.ToString();  s += "   "; }
            return s;
        }
    }
}
