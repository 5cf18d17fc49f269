/*
 * Parameter set for a collective SEPA scheduled-debit express submission. It holds the format,
 * lead-time, count and flag limits supplied in the JSON payload; only its text fields reach
 * ToString.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    
    public class ParamCollectiveSepaScheduledDebitExpressSubmit : ParamBase
    {
        /// <summary>
        /// Starts as an empty list, so an instance built in code reports no supported formats until
        /// entries are added.
        /// </summary>
        [JsonProperty("supportedSepaDataFormats")]
        public List<string> SupportedSepaDataFormats {get;set;} = new List<string>();

        public ParamCollectiveSepaScheduledDebitExpressSubmit()
        {
            this.ClassName = "ParamCollectiveSepaScheduledDebitExpressSubmit";
        }

        [JsonProperty("safetyClass")]
        public string SafetyClass {get;set;}
        /// <summary>
        /// A long that reads as 0 when the JSON omits it, as do the four lead-time values below.
        /// </summary>
        [JsonProperty("minNumberOfDirectDebitTransferTransactionInformation")]
        public long MinNumberOfDirectDebitTransferTransactionInformation {get;set;}
        [JsonProperty("totalAmountFieldNeeded")]
        public bool TotalAmountFieldNeeded {get;set;}
        [JsonProperty("singleBookingAllowed")]
        public bool SingleBookingAllowed {get;set;}
        /// <summary>
        /// Lead times come in two independent min/max pairs, kept under the exact JSON key names
        /// shown.
        /// </summary>
        [JsonProperty("minimumLeadTimeFnalRcur")]
        public long MinimumLeadTimeFnalRcur {get;set;}
        [JsonProperty("maximumLeadTimeFnalRcur")]
        public long MaximumLeadTimeFnalRcur {get;set;}
        [JsonProperty("minimumLeadTimeFrstOoff")]
        public long MinimumLeadTimeFrstOoff {get;set;}
        [JsonProperty("maximumLeadTimeFrstOoff")]
        public long MaximumLeadTimeFrstOoff {get;set;}
        [JsonProperty("allowedPurposeCodes")]
        public string AllowedPurposeCodes {get;set;}

        /// <summary>
        /// Appends SafetyClass and AllowedPurposeCodes after three spaces, each only when
        /// non-empty; numbers, flags and the format list are left out.
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.SafetyClass != null && this.SafetyClass.Length > 0)
            {
                ret = ret + this.SafetyClass;
                ret = ret + "   ";
            }
            if (this.AllowedPurposeCodes != null && this.AllowedPurposeCodes.Length > 0)
            {
                ret = ret + this.AllowedPurposeCodes;
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
