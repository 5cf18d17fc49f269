/*
 * A ParamBase subtype, transferred as JSON, holding a list of supported format names, a
 * SafetyClass string and three bool flags.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
    public class ParamAccountStatement : ParamBase
    {
        public ParamAccountStatement() { ClassName = "ParamAccountStatement"; }

        /// <summary>
        /// Starts empty. The format names are plain strings and are not printed by ToString.
        /// </summary>
        [JsonProperty(PropertyName = "supportedStatementFormats")]
        public List<string> SupportedStatementFormats { get; set; } = new List<string>();

        [JsonProperty(PropertyName = "safetyClass")]
        public string SafetyClass { get; set; }

        [JsonProperty(PropertyName = "statementNumberAllowed")]
        public bool StatementNumberAllowed { get; set; }

        [JsonProperty(PropertyName = "confirmationRequired")]
        public bool ConfirmationRequired { get; set; }

        [JsonProperty(PropertyName = "enterNumberOfEntriesAllowed")]
        public bool EnterNumberOfEntriesAllowed { get; set; }
        /// <summary>
        /// Only SafetyClass is added to the base text. The flags and the format list are left out.
        /// </summary>
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                res += SafetyClass.ToString();
                res += "   ";
            }
            return res;
        }
    }
}
