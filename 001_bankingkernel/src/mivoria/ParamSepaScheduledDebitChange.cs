using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Transaction parameters for "Change a SEPA Direct Debit business transaction"
    /// </summary>
    public class ParamSepaScheduledDebitChange : ParamBase
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public ParamSepaScheduledDebitChange()
        {
            // ClassName holds this type's name as a literal string, so renaming the class does not
            // change it.
            ClassName = "ParamSepaScheduledDebitChange";
        }

        /// <summary>
        /// SecurityClasstran trans_r811_1.htm
        /// </summary>
        [JsonProperty(PropertyName="safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// 2.2.8.231 minimumLeadTimeFnalRcur Minimal lead time for a collective transaction{FNAL,RCUR}
        /// </summary>
        [JsonProperty(PropertyName="minimumLeadTimeFnalRcur")]
        public long MinimumLeadTimeFnalRcur { get; set; }

        /// <summary>
        /// 2.2.8.232 maximumLeadTimeFnalRcur Maximal lead time for a collective transaction{FNAL,RCUR}
        /// </summary>
        [JsonProperty(PropertyName="maximumLeadTimeFnalRcur")]
        public long MaximumLeadTimeFnalRcur { get; set; }

        /// <summary>
        /// 2.2.8.229 minimumLeadTimeFrstOoff Minimal lead time for a collective transaction{FRST,OOFF}
        /// </summary>
        [JsonProperty(PropertyName="minimumLeadTimeFrstOoff")]
        public long MinimumLeadTimeFrstOoff { get; set; }

        /// <summary>
        /// 2.2.8.230 maximumLeadTimeFrstOoff Maximal lead time for a collective transaction{FRST,OOFF}
        /// </summary>
        [JsonProperty(PropertyName="maximumLeadTimeFrstOoff")]
        public long MaximumLeadTimeFrstOoff { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // Only SafetyClass is printed. The four lead-time values are longs and are left out,
            // so instances that differ only in lead times format alike. An unset lead time reads
            // as 0.
            string retval = "";
            retval += base.ToString() + "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                retval += SafetyClass + "   ";
            }
            return retval;
        }
    }
}
