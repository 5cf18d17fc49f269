/*
 * Parameters for one TAN segment version: a list of per-procedure parameter sets, a safety class,
 * two flags and two numeric codes. Json.NET fills them from the listed keys. ToString appends only
 * the safety class, and only when it is non-empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamTanSegmentVersion : ParamBase
    {
        /// <summary>
        /// Empty by default, so a version without "processParameters" has no procedure entries to
        /// loop over.
        /// </summary>
        [JsonProperty("processParameters")]
        public List<ParamTanSegmentVersionProcessParameters> ProcessParameters { get; set; } = new List<ParamTanSegmentVersionProcessParameters>();
        public ParamTanSegmentVersion()
        {
            ClassName = "ParamTanSegmentVersion";
        }
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }
        [JsonProperty("oneStepProcedureAllowed")]
        public bool OneStepProcedureAllowed { get; set; }
        [JsonProperty("moreOneTanRequired")]
        public bool MoreOneTanRequired { get; set; }
        /// <summary>
        /// Numeric codes are left as received and are zero when their key is missing.
        /// </summary>
        [JsonProperty("orderHashValueProcedure")]
        public long OrderHashValueProcedure { get; set; }
        [JsonProperty("securityProfileBankSignature")]
        public long SecurityProfileBankSignature { get; set; }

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
