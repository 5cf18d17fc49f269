/*
 * Holds parameters for depot transactions on top of ParamBase: a safety class string and a flag
 * for whether entering a number of entries is allowed. Only the safety class appears in ToString,
 * because the bool is never printed.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Param/DekaDepotTransaction - Parameterklasse für Depotbuchungen</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class ParamDekaDepotTransaction : ParamBase
    {
        public ParamDekaDepotTransaction()
        {
            ClassName = "ParamDekaDepotTransaction";
        }
        [JsonProperty("safetyClass")] public string SafetyClass { get; set; }
        [JsonProperty("inputNumberOfEntriesAllowed")] public bool InputNumberOfEntriesAllowed { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0) { r += SafetyClass.ToString(); r += "   "; }
            return r;
        }

    }
}
