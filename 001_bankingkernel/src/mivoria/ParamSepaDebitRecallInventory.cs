using System;
using Newtonsoft.Json;
namespace mivoria {
    /// <summary>
    /// The two bools read as false and StoragePeriod as 0 when absent from the JSON. By the field
    /// comment, 0 means no holding period, so an absent value carries that same meaning.
    /// </summary>
    public class ParamSepaDebitRecallInventory : ParamBase {

        // Construktor
        public ParamSepaDebitRecallInventory() {
            ClassName = "ParamSepaDebitRecallInventory";
        }

        /*
         * Sicherheitsklasse (SECRED.SICHKLASSE_PIN,SECRED.SICHKLASSE_SIGNATURE)
         */
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /*
         * Eingabe von Nr. der von-/bis-Einreichung erlaubt
         */
        [JsonProperty("inputNumberOfEntriesAllowed")]
        public bool InputNumberOfEntriesAllowed { get; set; }

        /*
         * Zeitraum ist mithilfe von "Übertragungsdatum von / bis" nutzbar
         */
        [JsonProperty("periodPossible")]
        public bool PeriodPossible { get; set; }

        /*
         * Haltefrist in Kalendertagen für gelöschte Aufträge auf dem Server, wird 0 übertragen, gibt es keine Haltefrist
         */
        [JsonProperty("storagePeriod")]
        public long StoragePeriod { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            // Only SafetyClass is appended; the two flags and StoragePeriod never appear in the
            // text.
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
