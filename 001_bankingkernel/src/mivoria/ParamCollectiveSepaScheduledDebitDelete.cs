/*
 * Holds the parameters for deleting a collective SEPA scheduled debit, adding only a JSON-mapped
 * safety class to ParamBase.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamCollectiveSepaScheduledDebitDelete : ParamBase
    {
        public ParamCollectiveSepaScheduledDebitDelete()
        {
            ClassName = "ParamCollectiveSepaScheduledDebitDelete";
        }

        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// When SafetyClass is null or "", the result is just the base text followed by three
        /// spaces.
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
