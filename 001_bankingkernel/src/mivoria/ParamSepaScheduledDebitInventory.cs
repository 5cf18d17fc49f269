/*
 * Carries parameters for a SEPA scheduled debit inventory request: a safety class and flags on
 * entry-count input and period selection, mapped to JSON names by Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamSepaScheduledDebitInventory : ParamBase
    {
        public ParamSepaScheduledDebitInventory()
        {
            this.ClassName = "ParamSepaScheduledDebitInventory";
        }

        /// <summary>
        /// "safetyClass"
        /// </summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// "inputNumberOfEntriesAllowed"
        /// </summary>
        [JsonProperty("inputNumberOfEntriesAllowed")]
        public bool InputNumberOfEntriesAllowed { get; set; }

        /// <summary>
        /// "periodPossible"
        /// </summary>
        [JsonProperty("periodPossible")]
        public bool PeriodPossible { get; set; }

        /// <summary>
        /// Appends SafetyClass when it has characters; InputNumberOfEntriesAllowed and
        /// PeriodPossible are never included.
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
