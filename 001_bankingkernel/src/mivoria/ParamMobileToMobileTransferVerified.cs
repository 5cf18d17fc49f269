using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
    /// <summary>
    /// Transaction parameters for "Mobile-to-Mobile transfer verified" and "Mobile-to-Mobile instant transfer verified"
    /// </summary>
    public class ParamMobileToMobileTransferVerified : ParamBase
    {
        /// <summary>
        /// Input fields and formats for IBAN and amount in the transaction MobileToMobileTransferVerified; tran_trans_r901siepa.htm
        /// </summary>
        [JsonProperty(PropertyName="supportedSepaDataFormats")]
        public List<string> SupportedSepaDataFormats { get; set; } = new List<string>();

        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public ParamMobileToMobileTransferVerified()
        {
            // SupportedSepaDataFormats, declared above, starts as an empty list, so it is not null
            // on a new instance. ClassName holds this type's name as a literal string.
            ClassName = "ParamMobileToMobileTransferVerified";
        }

        /// <summary>
        /// SecurityClasstran trans_r901.htm
        /// </summary>
        [JsonProperty(PropertyName="safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// Duration of limits as '1-31' adaptable.htm
        /// </summary>
        [JsonProperty(PropertyName="permissibleRange")]
        public string PermissibleRange { get; set; }

        /// <summary>
        /// maximum amounts per order -> amount.htm
        /// </summary>
        [JsonProperty(PropertyName="orderLimitAmount")]
        public AmountDto OrderLimitAmount { get; set; }

        /// <summary>
        /// maximum amounts per contract and day -> amount.htm
        /// </summary>
        [JsonProperty(PropertyName="limitOfDayPerPersonAmount")]
        public AmountDto LimitOfDayPerPersonAmount { get; set; }

        /// <summary>
        /// maximum number of orders per recipient account
        /// </summary>
        [JsonProperty(PropertyName="maximumNumberOfOrdersPerRecipientAccount")]
        public long MaximumNumberOfOrdersPerRecipientAccount { get; set; }

        /// <summary>
        /// "allowed purpose types (-> Base.UmwsZweckcode);, Coding: Possible purpose types separated by blank, in case of collection of direct debits permitted: 'GDDS SUPP', -> tran_felderzweckc.htm"
        /// </summary>
        [JsonProperty(PropertyName="permittedPurposeCodes")]
        public string PermittedPurposeCodes { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // MaximumNumberOfOrdersPerRecipientAccount and SupportedSepaDataFormats are not
            // printed. PermissibleRange stays a raw string such as '1-31' and is neither parsed
            // nor checked here.
            string retval = "";
            retval += base.ToString() + "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                retval += SafetyClass + "   ";
            }
            if (PermissibleRange != null && PermissibleRange.Length > 0)
            {
                retval += PermissibleRange + "   ";
            }
            // The per-order limit is appended before the per-day limit. Both use
            // AmountDto.ToString and are skipped when null.
            if (OrderLimitAmount != null)
            {
                retval += OrderLimitAmount.ToString() + "   ";
            }
            if (LimitOfDayPerPersonAmount != null)
            {
                retval += LimitOfDayPerPersonAmount.ToString() + "   ";
            }
            // PermittedPurposeCodes is one blank-separated string, such as 'GDDS SUPP', appended
            // unsplit.
            if (PermittedPurposeCodes != null && PermittedPurposeCodes.Length > 0)
            {
                retval += PermittedPurposeCodes + "   ";
            }
            return retval;
        }
    }
}
