/*
 * Parameters for TAN list requests: a list of permitted TAN counts per list and a safety class.
 * ToString adds only the non-empty safety class to the base text, so the permitted counts never
 * show.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamTanListRequest : ParamBase
    {
        [JsonProperty("allowedNumberOfTansPerList")]
        public List<long> AllowedNumberOfTansPerList { get; set; } = new List<long>();
        public ParamTanListRequest()
        {
            ClassName = "ParamTanListRequest";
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
