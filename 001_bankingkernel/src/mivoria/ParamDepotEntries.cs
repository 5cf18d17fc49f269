/*
 * Carries parameters for a depot-entries request: a safety class plus flags telling whether the
 * number of entries may be entered and whether currency and rate quality can be chosen.
 * Newtonsoft.Json maps each property to the name in its attribute.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamDepotEntries : ParamBase
    {
        public ParamDepotEntries()
        {
            this.ClassName = "ParamDepotEntries";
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
        /// "currencyOfDepotEntriesSelectable"
        /// </summary>
        [JsonProperty("currencyOfDepotEntriesSelectable")]
        public bool CurrencyOfDepotEntriesSelectable { get; set; }

        /// <summary>
        /// "rateQualitySelectable"
        /// </summary>
        [JsonProperty("rateQualitySelectable")]
        public bool RateQualitySelectable { get; set; }

        /// <summary>
        /// Appends SafetyClass after the base text when non-empty; the three flags never appear.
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
