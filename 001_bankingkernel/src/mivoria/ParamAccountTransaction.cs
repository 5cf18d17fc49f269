/*
 * Holds the parameters of an account-transaction function as a JSON-mapped ParamBase object: a
 * safety class, a storage period and two permission flags.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamAccountTransaction : ParamBase
    {
        public ParamAccountTransaction()
        {
            ClassName = "ParamAccountTransaction";
        }

        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// StoragePeriod and the two flags are serialized but never shown by ToString. Keys missing
        /// from the JSON leave them at 0 and false.
        /// </summary>
        [JsonProperty("storagePeriod")]
        public long StoragePeriod { get; set; }

        [JsonProperty("inputNumberOfEntriesAllowed")]
        public bool InputNumberOfEntriesAllowed { get; set; }

        [JsonProperty("allAccountsAllowed")]
        public bool AllAccountsAllowed { get; set; }

        /// <summary>
        /// Returns the base text and three spaces, then SafetyClass and three more spaces, but only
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
