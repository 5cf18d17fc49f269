using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Param/PaymentFileRelease - Parameterklasse für die Zahlungsdateieinlieferung</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class ParamPaymentFileRelease : ParamBase
    {
        public ParamPaymentFileRelease()
        {
            ClassName = "ParamPaymentFileRelease";
        }
        [JsonProperty("safetyClass")] public string SafetyClass { get; set; }
        /// <summary>
        /// A missing "maximumLeadTime" key reads as 0. The unit is not fixed by this class.
        /// </summary>
        [JsonProperty("maximumLeadTime")] public Int64 MaximumLeadTime { get; set; }

        /// <summary>
        /// MaximumLeadTime is not printed; only SafetyClass is added.
        /// </summary>
        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0) { r += SafetyClass.ToString(); r += "   "; }
            return r;
        }

    }
}
