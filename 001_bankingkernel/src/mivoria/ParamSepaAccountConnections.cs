/*
 * Holds parameters mapped to JSON by Newtonsoft.Json: a safety class string, four boolean
 * permission flags and a list of supported SEPA data format strings. ToString reports only the
 * safety class, adding it with three trailing spaces when non-empty. The flags and the list never
 * appear in it.
 */
using System;
using System.Collections.Generic;

namespace mivoria
{
    public class ParamSepaAccountConnections : ParamBase
    {
        public ParamSepaAccountConnections()
        {
            ClassName = "ParamSepaAccountConnections";
        }

        [Newtonsoft.Json.JsonProperty("safetyClass")]
        public String SafetyClass { get; set; }

        [Newtonsoft.Json.JsonProperty("singleAccountRetrievalAllowed")]
        public Boolean SingleAccountRetrievalAllowed { get; set; }

        [Newtonsoft.Json.JsonProperty("nationalAccountConnectionAllowed")]
        public Boolean NationalAccountConnectionAllowed { get; set; }

        [Newtonsoft.Json.JsonProperty("structuredPurposeAllowed")]
        public Boolean StructuredPurposeAllowed { get; set; }

        /// <summary>
        /// Starts as an empty list, so reading it needs no null check unless null is assigned. With
        /// Newtonsoft's default settings, deserialization adds the JSON entries to this instance.
        /// An absent key leaves it empty.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("supportedSepaDataFormats")]
        public List<String> SupportedSepaDataFormats { get; set; } = new List<String>();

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
