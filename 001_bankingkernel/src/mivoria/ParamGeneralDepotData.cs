/*
 * Parameter object holding only a safety class string, bound to the "safetyClass" JSON key.
 * ToString adds that class after the base text, with three-space separators, when it is non-empty.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamGeneralDepotData : ParamBase
    {
        public ParamGeneralDepotData()
        {
            ClassName = "ParamGeneralDepotData";
        }
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                result += SafetyClass.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
