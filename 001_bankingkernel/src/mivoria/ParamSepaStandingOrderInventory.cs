/*
 * Parameters for a SEPA standing-order inventory: a safety class plus a flag for whether a number
 * of entries may be entered.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class ParamSepaStandingOrderInventory : ParamBase
    {
        public ParamSepaStandingOrderInventory()
        {
            this.ClassName = "ParamSepaStandingOrderInventory";
        }

        [JsonProperty("safetyClass")]
        public string SafetyClass {get;set;}
        /// <summary>
        /// The flag defaults to false when absent from the JSON and is not part of ToString.
        /// </summary>
        [JsonProperty("inputNumberOfEntriesAllowed")]
        public bool InputNumberOfEntriesAllowed {get;set;}

        /// <summary>
        /// Appends three spaces and, when set, SafetyClass with three trailing spaces to the
        /// ParamBase text.
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.SafetyClass != null && this.SafetyClass.Length > 0)
            {
                ret = ret + this.SafetyClass;
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
