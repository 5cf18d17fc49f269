/*
 * Holds a single safety class string mapped to the JSON key "safetyClass". ToString appends it,
 * followed by three more spaces, after the base text and three spaces, but only when it is neither
 * null nor empty.
 */
using System;

namespace mivoria
{
    public class ParamPinChange : ParamBase
    {
        public ParamPinChange()
        {
            ClassName = "ParamPinChange";
        }

        [Newtonsoft.Json.JsonProperty("safetyClass")]
        public String SafetyClass { get; set; }

        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                outtext += SafetyClass;
                outtext += "   ";
            }
            return outtext;
        }
    }
}
