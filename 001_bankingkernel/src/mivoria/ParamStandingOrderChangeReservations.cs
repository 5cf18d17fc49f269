/*
 * Carries parameters for changing standing-order reservations, holding a safety class and a flag
 * on whether an entry count may be entered.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamStandingOrderChangeReservations : ParamBase
    {
        public ParamStandingOrderChangeReservations()
        {
            this.ClassName = "ParamStandingOrderChangeReservations";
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
        /// Same layout as the other parameter classes: base text, three spaces, then SafetyClass
        /// and three spaces if non-empty.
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
