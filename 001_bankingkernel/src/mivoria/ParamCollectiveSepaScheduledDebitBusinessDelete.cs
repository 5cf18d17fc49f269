using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'ParamCollectiveSepaScheduledDebitBusinessDelete'
     * It contains explanations for every property of the DTO
     */
    public class ParamCollectiveSepaScheduledDebitBusinessDelete : ParamBase
    {
        public ParamCollectiveSepaScheduledDebitBusinessDelete()
        {
            ClassName = "ParamCollectiveSepaScheduledDebitBusinessDelete";
        }

        //SafetyClass
        //Alphanumeric, length: 1, nullable: false
        //single level =1, double level, type A+B =2
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }



        /// <summary>
        /// Only SafetyClass is added to the base text. When it is null or empty, the result is the
        /// base text plus three spaces.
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
            return result;
        }
    }
}
