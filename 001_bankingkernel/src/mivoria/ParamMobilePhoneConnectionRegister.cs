/*
 * Holds the parameters for registering a mobile phone connection as a JSON-mapped ParamBase
 * object: a safety class and two flags.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamMobilePhoneConnectionRegister : ParamBase
    {
        public ParamMobilePhoneConnectionRegister()
        {
            ClassName = "ParamMobilePhoneConnectionRegister";
        }

        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// Both flags are false when their keys are missing, and neither is included in ToString.
        /// </summary>
        [JsonProperty("smsDebitAccountRequired")]
        public bool SmsDebitAccountRequired { get; set; }

        [JsonProperty("contactAllowed")]
        public bool ContactAllowed { get; set; }

        /// <summary>
        /// Only SafetyClass is printed, and only when it is non-empty.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                result += SafetyClass;
                result += "   ";
            }
            return result;
        }
    }
}
