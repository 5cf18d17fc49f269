/*
 * Parameter segment that adds only a SafetyClass string to the inherited limits and TAN flag.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamFundSavingsPlansInventory : ParamBase
    {
        /// <summary>Standard constructor</summary> 
		public ParamFundSavingsPlansInventory () : base()
        {
            ClassName = "ParamFundSavingsPlansInventory";
        }
	    

        /// <summary>SafetyClass</summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass  { get; set; }

   

        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            string retVal = base.ToString();
            retVal += "   ";

            // Appended after the base summary and its separator only when non-null and non-empty;
            // otherwise the result is the base text plus three spaces.
            if(SafetyClass != null && SafetyClass.Length > 0)
            {
                retVal += SafetyClass.ToString();
                retVal += "   ";
            }
            return retVal;
        }
        

	}
}
