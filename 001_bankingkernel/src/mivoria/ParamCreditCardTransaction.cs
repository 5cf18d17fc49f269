/*
 * Extends the base parameters with a safety class, a storage period and two bool flags on whether
 * an entry count and a period may be given, all mapped to JSON.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamCreditCardTransaction : ParamBase
    {
        /// <summary>Standard constructor</summary> 
		public ParamCreditCardTransaction () : base()
        {
            // Set after the base constructor, so it replaces the base class name.
            ClassName = "ParamCreditCardTransaction";
        }
	    

        /// <summary>SafetyClass</summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass  { get; set; }


        /// <summary>StoragePeriod</summary>
        [JsonProperty("storagePeriod")]
        public long StoragePeriod { get; set; }


        /// <summary>InputNumberOfEntriesAllowed</summary>
        [JsonProperty("inputNumberOfEntriesAllowed")]
        public bool InputNumberOfEntriesAllowed { get; set; }


        /// <summary>PeriodAllowed</summary>
        [JsonProperty("periodAllowed")]
        public bool PeriodAllowed { get; set; }

   

        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            string retVal = base.ToString();
            retVal += "   ";

            // Only SafetyClass reaches the summary; StoragePeriod and both flags are left out, so
            // the text cannot show them.
            if(SafetyClass != null && SafetyClass.Length > 0)
            {
                retVal += SafetyClass.ToString();
                retVal += "   ";
            }
            return retVal;
        }
        

	}
}
