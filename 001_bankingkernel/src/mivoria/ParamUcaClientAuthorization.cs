/*
 * Holds parameters for UCA client authorization: a safety class string and a flag saying whether
 * UCA encryption is required, both mapped to JSON keys by their attributes. ToString appends only
 * the safety class, and only when it is non-empty.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Param/UcaClientAuthorization - Parameterklasse für die UCA-Kundenautorisierung</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class ParamUcaClientAuthorization : ParamBase
    {
        public ParamUcaClientAuthorization()
        {
            ClassName = "ParamUcaClientAuthorization";
        }
        [JsonProperty("safetyClass")] public string SafetyClass { get; set; }
        [JsonProperty("ucaEncryptionRequired")] public bool UcaEncryptionRequired { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0) { r += SafetyClass.ToString(); r += "   "; }
            return r;
        }

    }
}
