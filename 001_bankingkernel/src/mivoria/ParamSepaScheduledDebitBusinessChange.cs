/*
 * Carries parameters for changing a business SEPA scheduled debit: a safety class and minimum and
 * maximum lead times for the two groups named in the property suffixes. The four lead times are
 * longs whose unit is not given here; absent values stay 0.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamSepaScheduledDebitBusinessChange : ParamBase
    {
        public ParamSepaScheduledDebitBusinessChange()
        {
            this.ClassName = "ParamSepaScheduledDebitBusinessChange";
        }

        /// <summary>
        /// "safetyClass"
        /// </summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// "minimumLeadTimeFnalRcur"
        /// </summary>
        [JsonProperty("minimumLeadTimeFnalRcur")]
        public long MinimumLeadTimeFnalRcur { get; set; }

        /// <summary>
        /// "maximumLeadTimeFnalRcur"
        /// </summary>
        [JsonProperty("maximumLeadTimeFnalRcur")]
        public long MaximumLeadTimeFnalRcur { get; set; }

        /// <summary>
        /// "minimumLeadTimeFrstOoff"
        /// </summary>
        [JsonProperty("minimumLeadTimeFrstOoff")]
        public long MinimumLeadTimeFrstOoff { get; set; }

        /// <summary>
        /// "maximumLeadTimeFrstOoff"
        /// </summary>
        [JsonProperty("maximumLeadTimeFrstOoff")]
        public long MaximumLeadTimeFrstOoff { get; set; }

        /// <summary>
        /// Only SafetyClass joins the base text; none of the four lead times is written, so the
        /// string cannot be used to inspect them.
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
