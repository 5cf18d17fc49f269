/*
 * Holds a single safety class string as the parameter set for deactivating or deleting a mobile
 * phone connection, extending ParamBase.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamMobilePhoneConnectionDeactivateDelete : ParamBase
    {
        public ParamMobilePhoneConnectionDeactivateDelete()
        {
            this.ClassName = "ParamMobilePhoneConnectionDeactivateDelete";
        }

        /// <summary>
        /// "safetyClass"
        /// </summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// A null or empty SafetyClass leaves just the base text and three spaces.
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
