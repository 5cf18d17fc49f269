/*
 * Extends the base parameters with the limits for changing a standing order: a scheduled-change
 * count, minimum and maximum lead times, nine bool flags naming which parts of an order may be
 * changed, and four strings listing allowed rotations and execution days. Newtonsoft maps each
 * property to the JSON name in its attribute. The class checks none of these limits itself; for
 * instance nothing ensures MinimumLeadTime is at most MaximumLeadTime. ToString prints only the
 * strings.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamSepaStandingOrderChange : ParamBase
    {
        /// <summary>Standard constructor</summary> 
		public ParamSepaStandingOrderChange () : base()
        {
            // Runs after the ParamBase constructor, replacing the name it set there.
            ClassName = "ParamSepaStandingOrderChange";
        }
	    

        /// <summary>SafetyClass</summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass  { get; set; }


        /// <summary>NumberOfScheduledChanges</summary>
        [JsonProperty("numberOfScheduledChanges")]
        public long NumberOfScheduledChanges { get; set; }


        /// <summary>MinimumLeadTime</summary>
        [JsonProperty("minimumLeadTime")]
        public long MinimumLeadTime { get; set; }


        /// <summary>MaximumLeadTime</summary>
        [JsonProperty("maximumLeadTime")]
        public long MaximumLeadTime { get; set; }


        /// <summary>AccountConnectionOfReceiverChangeable</summary>
        [JsonProperty("accountConnectionOfReceiverChangeable")]
        public bool AccountConnectionOfReceiverChangeable { get; set; }


        /// <summary>InformationOfReceiverChangeable</summary>
        [JsonProperty("informationOfReceiverChangeable")]
        public bool InformationOfReceiverChangeable { get; set; }


        /// <summary>AmountChangeable</summary>
        [JsonProperty("amountChangeable")]
        public bool AmountChangeable { get; set; }


        /// <summary>PurposeChangeable</summary>
        [JsonProperty("purposeChangeable")]
        public bool PurposeChangeable { get; set; }


        /// <summary>ExecutionDateChangeable</summary>
        [JsonProperty("executionDateChangeable")]
        public bool ExecutionDateChangeable { get; set; }


        /// <summary>TimeUnitChangeable</summary>
        [JsonProperty("timeUnitChangeable")]
        public bool TimeUnitChangeable { get; set; }


        /// <summary>RotationChangeable</summary>
        [JsonProperty("rotationChangeable")]
        public bool RotationChangeable { get; set; }


        /// <summary>ExecutionDayChangeable</summary>
        [JsonProperty("executionDayChangeable")]
        public bool ExecutionDayChangeable { get; set; }


        /// <summary>LastExecutionDayChangeable</summary>
        [JsonProperty("lastExecutionDayChangeable")]
        public bool LastExecutionDayChangeable { get; set; }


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
            // The summary covers five strings only; the three longs and nine change flags never
            // appear, so two parameter sets that differ only in which parts are changeable print
            // alike.
            string retVal = base.ToString();
            retVal += "   ";

            // SafetyClass comes first after the base text; if it is empty, the rotation lists
            // follow directly.
            if(SafetyClass != null && SafetyClass.Length > 0)
            {
                retVal += SafetyClass.ToString();
                retVal += "   ";
            }
            // The rotation and execution-day lists are appended as received, with no splitting,
            // and the monthly values come before the weekly ones.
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
            // Weekly rotation and weekly days follow the monthly pair under the same null-or-empty
            // check.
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
            // Ends with a three-space separator in every case.
            return retVal;
        }
        

	}
}
