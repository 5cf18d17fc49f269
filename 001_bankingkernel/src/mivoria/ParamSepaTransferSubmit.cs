/*
 * Parameter object holding the security class for submitting a SEPA transfer. It is bound to the
 * JSON key safetyClass for Json.NET, and its ToString appends that value after the base text.
 */
using System;
using Newtonsoft.Json;
namespace mivoria {
    public class ParamSepaTransferSubmit : ParamBase {

        // Construktor
        public ParamSepaTransferSubmit() {
            ClassName = "ParamSepaTransferSubmit";
        }

        /*
         * Sicherheitsklasse (SECRED.SICHKLASSE_KEY,SECRED.SICHKLASSE_PIN,SECRED.SICHKLASSE_SIGNATURE)
         */
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            string result = base.ToString();
            result += "   ";
            // An empty safety class is skipped in the same way as null.
            if(SafetyClass != null && SafetyClass.Length > 0) {
                result += SafetyClass.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
