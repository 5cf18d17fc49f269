using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'ParamSepaTransferCarryover'
     * It contains explanations for every property of the DTO
     */
    public class ParamSepaTransferCarryover : ParamBase
    {
        //The following data format check is only applied to formats that are downward compatible
        //Alphanumeric, length: 1-100[], nullable: false
        [JsonProperty("supportedSepaDataFormats")]
        public List<string> SupportedSepaDataFormats { get; set; } = new List<string>();

        /// <summary>
        /// SupportedSepaDataFormats starts as an empty list, so formats can be added to a new
        /// instance without a null check.
        /// </summary>
        public ParamSepaTransferCarryover()
        {
            ClassName = "ParamSepaTransferCarryover";
        }

        //SafetyClass
        //Alphanumeric, length: 1, nullable: false
        //single level =1, double level, type A+B =2
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        //Specifies which types of SEPA transfer are supported
        //Alphanumeric, length: 1-10, nullable: false
        //AllowedPurposeCodes
        [JsonProperty("allowedPurposeCodes")]
        public string AllowedPurposeCodes { get; set; }



        /// <summary>
        /// SupportedSepaDataFormats is left out of the text. SafetyClass and AllowedPurposeCodes
        /// follow in that order, each skipped when null or empty.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                result += ((object)SafetyClass).ToString();
                result += "   ";
            }
            if (AllowedPurposeCodes != null && AllowedPurposeCodes.Length > 0)
            {
                result += ((object)AllowedPurposeCodes).ToString();
                result += "   ";
            }
            return result;
        }
    }
}
