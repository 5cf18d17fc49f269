/*
 * Holds the parameters for deleting a business SEPA scheduled debit as a JSON-mapped ParamBase
 * object: a safety class and one flag.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamSepaScheduledDebitBusinessDelete : ParamBase
    {
        public ParamSepaScheduledDebitBusinessDelete()
        {
            ClassName = "ParamSepaScheduledDebitBusinessDelete";
        }

        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// False when the key is absent, and not shown by ToString.
        /// </summary>
        [JsonProperty("sendingOfOrderDataRequired")]
        public bool SendingOfOrderDataRequired { get; set; }

        /// <summary>
        /// The output is the base text plus three spaces, followed by SafetyClass and three spaces
        /// when SafetyClass is non-empty.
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
