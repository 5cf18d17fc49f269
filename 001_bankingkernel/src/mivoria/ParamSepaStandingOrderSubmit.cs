/*
 * Holds the limits for submitting a standing order: a safety class, the maximum number of purpose
 * lines, minimum and maximum lead times, and four strings for allowed monthly and weekly rotations
 * and execution days, each mapped to JSON by its attribute. Nothing here checks that a lead time
 * lies between the two bounds.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamSepaStandingOrderSubmit : ParamBase
    {
        /// <summary>Standard constructor</summary> 
		public ParamSepaStandingOrderSubmit () : base()
        {
            // Set after the base constructor, so this is the name the object keeps.
            ClassName = "ParamSepaStandingOrderSubmit";
        }
	    

        /// <summary>SafetyClass</summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass  { get; set; }


        /// <summary>MaxNumberPurposeLines</summary>
        [JsonProperty("maxNumberPurposeLines")]
        public long MaxNumberPurposeLines { get; set; }


        /// <summary>MinimumLeadTime</summary>
        [JsonProperty("minimumLeadTime")]
        public long MinimumLeadTime { get; set; }


        /// <summary>MaximumLeadTime</summary>
        [JsonProperty("maximumLeadTime")]
        public long MaximumLeadTime { get; set; }


        /// <summary>RotationInMonths</summary>
        [JsonProperty("rotationInMonths")]
        public string RotationInMonths  { get; set; }


        /// <summary>ExecutionDaysPerMonth</summary>
        [JsonProperty("executionDaysPerMonth")]
        public string ExecutionDaysPerMonth  { get; set; }


        /// <summary>RotationInWeeks</summary>
        [JsonProperty("rotationInWeeks")]
        public string RotationInWeeks  { get; set; }


        /// <summary>ExecutionDaysPerWeek</summary>
        [JsonProperty("executionDaysPerWeek")]
        public string ExecutionDaysPerWeek  { get; set; }



        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            // Only the five string fields are summarised, and MaxNumberPurposeLines and the lead
            // times are not printed. Example: SafetyClass "2" and RotationInWeeks "1" give base,
            // three spaces, "2", three spaces, "1", three spaces.
            string retVal = base.ToString();
            retVal += "   ";

            if(SafetyClass != null && SafetyClass.Length > 0)
            {
                retVal += SafetyClass.ToString();
                retVal += "   ";
            }
            if(RotationInMonths != null && RotationInMonths.Length > 0)
            {
                retVal += RotationInMonths.ToString();
                retVal += "   ";
            }
            if(ExecutionDaysPerMonth != null && ExecutionDaysPerMonth.Length > 0)
            {
                retVal += ExecutionDaysPerMonth.ToString();
                retVal += "   ";
            }
            if(RotationInWeeks != null && RotationInWeeks.Length > 0)
            {
                retVal += RotationInWeeks.ToString();
                retVal += "   ";
            }
            if(ExecutionDaysPerWeek != null && ExecutionDaysPerWeek.Length > 0)
            {
                retVal += ExecutionDaysPerWeek.ToString();
                retVal += "   ";
            }

            // The returned text is never null, since concatenation with the separator always
            // yields a string.
            return retVal;
        }
        

	}
}
