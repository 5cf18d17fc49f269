/*
 * Holds two parameters mapped to JSON by Newtonsoft.Json: a safety class string and a flag saying
 * whether a number of entries may be given. ToString appends the safety class, with three trailing
 * spaces, only when it is non-null and non-empty. The flag is never printed.
 */
using System;

namespace mivoria
{
    public class ParamCreditCardStatementInfo : ParamBase
    {
        public ParamCreditCardStatementInfo()
        {
            ClassName = "ParamCreditCardStatementInfo";
        }

        [Newtonsoft.Json.JsonProperty("safetyClass")]
        public String SafetyClass { get; set; }

        [Newtonsoft.Json.JsonProperty("inputNumberOfEntriesAllowed")]
        public Boolean InputNumberOfEntriesAllowed { get; set; }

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
