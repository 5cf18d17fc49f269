/*
 * Holds parameters for deleting a SEPA standing order: a safety class, a minimum and a maximum
 * lead time, and two flags. Only SafetyClass reaches ToString; the lead times and the flags appear
 * only in the JSON form.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Param/SepaStandingOrderDelete - Parameterklasse für den Auftrag zur Löschung eines SEPA-Dauerauftrags</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class ParamSepaStandingOrderDelete : ParamBase
    {
        public ParamSepaStandingOrderDelete()
        {
            ClassName = "ParamSepaStandingOrderDelete";
        }
        [JsonProperty("safetyClass")] public string SafetyClass { get; set; }
        /// <summary>
        /// Both lead times are Int64 values that nothing here relates to each other, and a missing
        /// key reads as 0.
        /// </summary>
        [JsonProperty("minimumLeadTime")] public Int64 MinimumLeadTime { get; set; }
        [JsonProperty("maximumLeadTime")] public Int64 MaximumLeadTime { get; set; }
        [JsonProperty("deletionTerminable")] public bool DeletionTerminable { get; set; }
        [JsonProperty("sendingOfOrderDataRequired")] public bool SendingOfOrderDataRequired { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0) { r += SafetyClass.ToString(); r += "   "; }
            return r;
        }

    }
}
