using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'ParamDepotTurnovers'
     * It contains explanations for every property of the DTO
     */
    public class ParamDepotTurnovers : ParamBase
    {
        public ParamDepotTurnovers()
        {
            ClassName = "ParamDepotTurnovers";
        }

        //SafetyClass
        //Alphanumeric, length: 1, nullable: false
        //single level =1, double level, type A+B =2
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        //Requested storage period of turnovers in days.
        //Numeric, range: 1-999, length: 1-3, nullable: false
        //StoragePeriod
        [JsonProperty("storagePeriod")]
        public long StoragePeriod { get; set; }



        /// <summary>
        /// StoragePeriod is not written, so two objects differing only in period give the same
        /// text. An empty SafetyClass leaves just the base text plus three spaces.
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
