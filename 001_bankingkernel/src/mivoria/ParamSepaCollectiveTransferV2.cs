/*
 * Parameters for submitting a collective SEPA transfer: a safety class, a maximum number of credit
 * transfer entries and two flags, each mapped to its JSON name.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamCollectiveSepaTransferSubmit : ParamBase
    {
        public ParamCollectiveSepaTransferSubmit() : base()
        {
            ClassName = "ParamCollectiveSepaTransferSubmit";
        }

        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        [JsonProperty("maxNumberOfCreditTransInformation")]
        public long MaxNumberOfCreditTransInformation { get; set; }

        [JsonProperty("totalAmountFieldNeeded")]
        public bool TotalAmountFieldNeeded { get; set; }

        [JsonProperty("singleBookingAllowed")]
        public bool SingleBookingAllowed { get; set; }

        /// <summary>
        /// Only SafetyClass is printed, and only when it is not empty; the count and both flags
        /// never show in the text.
        /// </summary>
        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                s += SafetyClass.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
