using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Param/TransferCarryover - Parameterklasse für Überweisungen nach bestehender Überweisungsvereinbarung</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class ParamTransferCarryover : ParamBase
    {
        public ParamTransferCarryover()
        {
            ClassName = "ParamTransferCarryover";
        }
        [JsonProperty("safetyClass")] public string SafetyClass { get; set; }
        /// <summary>
        /// A missing key reads as 0, so an absent limit cannot be told apart from an explicit zero.
        /// </summary>
        [JsonProperty("maxNumberOfPurposeLines")] public Int64 MaxNumberOfPurposeLines { get; set; }
        [JsonProperty("textKey")] public Int64 TextKey { get; set; }

        /// <summary>
        /// The numeric limit and TextKey are not printed; only SafetyClass is added.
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
