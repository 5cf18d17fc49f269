using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'ParamCollectiveSepaScheduledDebitInventory'
     * It contains explanations for every property of the DTO
     */
    public class ParamCollectiveSepaScheduledDebitInventory : ParamBase
    {
        public ParamCollectiveSepaScheduledDebitInventory()
        {
            ClassName = "ParamCollectiveSepaScheduledDebitInventory";
        }

        //SafetyClass
        //Alphanumeric, length: 1, nullable: false
        //single level =1, double level, type A+B =2
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        //Specifies whether it is possible to directly specify the number of entries to be retrieved
        //Boolean
        //InputNumberOfEntriesAllowed
        [JsonProperty("inputNumberOfEntriesAllowed")]
        public bool InputNumberOfEntriesAllowed { get; set; }

        //Specifies whether it is possible to specify the time period for which the logs are to be retrieved
        //Boolean
        //PeriodPossible
        [JsonProperty("periodPossible")]
        public bool PeriodPossible { get; set; }



        /// <summary>
        /// The two boolean flags are left out, so objects differing only in them print alike.
        /// Example: base "B", SafetyClass "1" gives "B   1   ".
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
