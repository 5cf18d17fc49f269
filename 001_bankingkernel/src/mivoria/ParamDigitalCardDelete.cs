/*
 * A ParamBase subtype with a single SafetyClass string, serialized as JSON and printed after the
 * base text when non-null and non-empty.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamDigitalCardDelete : ParamBase
    {
        public ParamDigitalCardDelete() { ClassName = "ParamDigitalCardDelete"; }

        [JsonProperty(PropertyName = "safetyClass")]
        public string SafetyClass { get; set; }
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            // An empty SafetyClass adds nothing, not even the separator.
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                res += SafetyClass.ToString();
                res += "   ";
            }
            return res;
        }
    }
}
