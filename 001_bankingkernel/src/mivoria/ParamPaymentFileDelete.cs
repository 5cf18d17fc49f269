using System;
using Newtonsoft.Json;
namespace mivoria {
    /// <summary>
    /// SafetyClass is held as a plain string and is not checked against the PIN or signature
    /// classes in this class.
    /// </summary>
    public class ParamPaymentFileDelete : ParamBase {

        // Construktor
        public ParamPaymentFileDelete() {
            ClassName = "ParamPaymentFileDelete";
        }

        /*
         * Sicherheitsklasse fuer das Loeschen von Dateien mit PIN oder Signaturdaten
         */
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            // A null or empty SafetyClass leaves only the base text plus three spaces.
            string result = base.ToString();
            result += "   ";
            if(SafetyClass != null && SafetyClass.Length > 0) {
                result += SafetyClass.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
