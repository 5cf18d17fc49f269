/*
 * A ParamBase subtype holding format names, a SafetyClass string, four Int64 lead-time bounds and
 * a purpose-code string for JSON transfer. ToString prints only the two strings.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace mivoria
{
    public class ParamSepaScheduledDebitExpressSubmit : ParamBase
    {
        public ParamSepaScheduledDebitExpressSubmit() { ClassName = "ParamSepaScheduledDebitExpressSubmit"; }

        /// <summary>
        /// Starts as an empty list, so the format names can be read without a null check right
        /// after construction.
        /// </summary>
        [JsonProperty(PropertyName = "supportedSepaDataFormats")]
        public List<string> SupportedSepaDataFormats { get; set; } = new List<string>();

        [JsonProperty(PropertyName = "safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// The lead times come as minimum and maximum pairs: one pair for the FnalRcur names and
        /// one for the FrstOoff names. All four default to 0 when absent from the JSON.
        /// </summary>
        [JsonProperty(PropertyName = "minimumLeadTimeFnalRcur")]
        public Int64 MinimumLeadTimeFnalRcur { get; set; }

        [JsonProperty(PropertyName = "maximumLeadTimeFnalRcur")]
        public Int64 MaximumLeadTimeFnalRcur { get; set; }

        [JsonProperty(PropertyName = "minimumLeadTimeFrstOoff")]
        public Int64 MinimumLeadTimeFrstOoff { get; set; }

        [JsonProperty(PropertyName = "maximumLeadTimeFrstOoff")]
        public Int64 MaximumLeadTimeFrstOoff { get; set; }

        /// <summary>
        /// AllowedPurposeCodes is a single string rather than a list and is printed as is.
        /// </summary>
        [JsonProperty(PropertyName = "allowedPurposeCodes")]
        public string AllowedPurposeCodes { get; set; }
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                res += SafetyClass.ToString();
                res += "   ";
            }
            if (AllowedPurposeCodes != null && AllowedPurposeCodes.Length > 0)
            {
                res += AllowedPurposeCodes.ToString();
                res += "   ";
            }
            return res;
        }
    }
}
