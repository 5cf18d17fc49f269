/*
 * Carries parameters for submitting a collective SEPA debit: a safety class string, a minimum
 * count of debit transfer entries, and two flags on a total-amount field and single booking. The
 * class extends ParamBase and is serialized with Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamCollectiveSepaDebitSubmit : ParamBase
    {
        public ParamCollectiveSepaDebitSubmit()
        {
            this.ClassName = "ParamCollectiveSepaDebitSubmit";
        }

        /// <summary>
        /// "safetyClass"
        /// </summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// "minNumberOfDebitTransferInformation"
        /// </summary>
        [JsonProperty("minNumberOfDebitTransferInformation")]
        public long MinNumberOfDebitTransferInformation { get; set; }

        /// <summary>
        /// "totalAmountFieldNeeded"
        /// </summary>
        [JsonProperty("totalAmountFieldNeeded")]
        public bool TotalAmountFieldNeeded { get; set; }

        /// <summary>
        /// "singleBookingAllowed"
        /// </summary>
        [JsonProperty("singleBookingAllowed")]
        public bool SingleBookingAllowed { get; set; }

        /// <summary>
        /// Only SafetyClass is added to the base text, and only when non-null and non-empty; the
        /// long and both bools are left out.
        /// </summary>
        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            if ( null != SafetyClass  &&  0 < SafetyClass.Length ) { s += SafetyClass.ToString();  s += "   "; }
            return s;
        }
    }
}
