using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
    /// <summary>
    /// Transaction parameters for "Collective SEPA Business Direct Debit Transfer"
    /// </summary>
    public class ParamCollectiveSepaScheduledDebitBusinessSubmit : ParamBase
    {
        /// <summary>
        /// Input fields and formats for IBAN and amount in the transaction CollectiveSepaScheduledDebitBusinessSubmit; pain.008.002.02 -> tran_trans_r803siepa.htm
        /// </summary>
        [JsonProperty(PropertyName="supportedSepaDataFormats")]
        public List<string> SupportedSepaDataFormats { get; set; } = new List<string>();

        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public ParamCollectiveSepaScheduledDebitBusinessSubmit()
        {
            // SupportedSepaDataFormats, declared above, starts as an empty list, so it is not null
            // on a new instance. ClassName holds this type's name as a literal string.
            ClassName = "ParamCollectiveSepaScheduledDebitBusinessSubmit";
        }

        /// <summary>
        /// SecurityClasstran trans_r800.htm
        /// </summary>
        [JsonProperty(PropertyName="safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// Min Number Of Direct Debit Transfer Transaction Information
        /// </summary>
        [JsonProperty(PropertyName="minNumberOfDirectDebitTransferTransactionInformation")]
        public long MinNumberOfDirectDebitTransferTransactionInformation { get; set; }

        /// <summary>
        /// Total amount Is Needed: true='the transaction requires the control information of the total amounts '
        /// </summary>
        [JsonProperty(PropertyName="totalAmountFieldNeeded")]
        public bool TotalAmountFieldNeeded { get; set; }

        /// <summary>
        /// true=booking by transaction; false=collective transaction:
        /// </summary>
        [JsonProperty(PropertyName="singleBookingAllowed")]
        public bool SingleBookingAllowed { get; set; }

        /// <summary>
        /// 2.2.8.217 minimumLeadTimeFnalRcur Minimal lead time for a collective transaction{FNAL,RCUR}
        /// </summary>
        [JsonProperty(PropertyName="minimumLeadTimeFnalRcur")]
        public long MinimumLeadTimeFnalRcur { get; set; }

        /// <summary>
        /// 2.2.8.218 maximumLeadTimeFnalRcur Maximal lead time for a collective transaction{FNAL,RCUR}
        /// </summary>
        [JsonProperty(PropertyName="maximumLeadTimeFnalRcur")]
        public long MaximumLeadTimeFnalRcur { get; set; }

        /// <summary>
        /// 2.2.8.215 minimumLeadTimeFrstOoff Minimal lead time for a collective transaction{FRST,OOFF}
        /// </summary>
        [JsonProperty(PropertyName="minimumLeadTimeFrstOoff")]
        public long MinimumLeadTimeFrstOoff { get; set; }

        /// <summary>
        /// 2.2.8.216 maximumLeadTimeFrstOoff Maximal lead time for a collective transaction{FRST,OOFF}
        /// </summary>
        [JsonProperty(PropertyName="maximumLeadTimeFrstOoff")]
        public long MaximumLeadTimeFrstOoff { get; set; }

        /// <summary>
        /// minimumLeadTime Lead time: min. processing time in days until the transmission date of the order -> adaptable.htm
        /// </summary>
        [JsonProperty(PropertyName="minimumLeadTime")]
        public string MinimumLeadTime { get; set; }

        /// <summary>
        /// maximumLeadTime Lead time: max. processing time in days until the transmission date of the order -> adaptable.htm
        /// </summary>
        [JsonProperty(PropertyName="maximumLeadTime")]
        public string MaximumLeadTime { get; set; }

        /// <summary>
        /// "Allowed purpose types (-> Base.UmwsZweckcode). Coding: Possible purpose types separated by blanks. When collecting standing orders allowed: 'GDDS SUPP' -> tran_felderzweckc.htm"
        /// </summary>
        [JsonProperty(PropertyName="allowedPurposeCodes")]
        public string AllowedPurposeCodes { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // Only the string fields are printed. The four long lead-time values, the minimum
            // count and both bool flags are left out. Two instances that differ only in lead times
            // therefore format alike. MinimumLeadTime and MaximumLeadTime are strings, separate
            // from the long FnalRcur and FrstOoff pairs.
            string retval = "";
            retval += base.ToString() + "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                retval += SafetyClass + "   ";
            }
            if (MinimumLeadTime != null && MinimumLeadTime.Length > 0)
            {
                retval += MinimumLeadTime + "   ";
            }
            if (MaximumLeadTime != null && MaximumLeadTime.Length > 0)
            {
                retval += MaximumLeadTime + "   ";
            }
            // AllowedPurposeCodes is one blank-separated string, for example 'GDDS SUPP', and is
            // appended as it stands, without splitting.
            if (AllowedPurposeCodes != null && AllowedPurposeCodes.Length > 0)
            {
                retval += AllowedPurposeCodes + "   ";
            }
            return retval;
        }
    }
}
