using System;
using Newtonsoft.Json;
using System.Collections.Generic;
namespace mivoria {
    /// <summary>
    /// TanInformationList starts empty, so it is never null on a new instance. Both TAN counts are
    /// longs that read as 0 when absent, and nothing in this class ties them to each other or to
    /// the list length.
    /// </summary>
    public class TanListInformationDto : DtoBase {

        // Construktor
        public TanListInformationDto() {
            ClassName = "TanListInformationDto";
        }

        /*
         * Eine Liste mit den zugehörigen TAN-Nummern (ohne Status SPERRT)
         */
        [JsonProperty("tanInformationList")]
        public List<TanInformationDto> TanInformationList { get; set; } = new List<TanInformationDto>();

        /*
         * Status einer TAN-Liste (NEUERSTELLT (beim Anlagedatum des Kunden),FREIGEGEBEN (der Kunde hat die TAN-Liste über ein Medium angefordert),SPERRT (ersetzt die Löschung,da Historie wichtig ist))
         */
        [JsonProperty("tanListStatus")]
        public string TanListStatus { get; set; }

        /*
         * Aufsteigende Nummer von TAN-Listen
         */
        [JsonProperty("tanListNumber")]
        public string TanListNumber { get; set; }

        /*
         * Anlagedatum der TAN-Liste
         */
        [JsonProperty("creationDate")]
        public DateTimeDto CreationDate { get; set; }

        /*
         * Anzahl TAN-Nummern pro Liste
         */
        [JsonProperty("numberOfTansPerList")]
        public long NumberOfTansPerList { get; set; }

        /*
         * Anzahl verbrauchter TAN-Nummern pro Liste
         */
        [JsonProperty("numberOfConsumedTansPerList")]
        public long NumberOfConsumedTansPerList { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            // Only status, list number and creation date are appended; the counts and the TAN list
            // never appear.
            string result = base.ToString();
            result += "   ";
            if(TanListStatus != null && TanListStatus.Length > 0) {
                result += TanListStatus.ToString();
                result += "   ";
            }
            // TanListNumber is a string, so ordering it as text puts "10" before "9".
            if(TanListNumber != null && TanListNumber.Length > 0) {
                result += TanListNumber.ToString();
                result += "   ";
            }
            if(CreationDate != null) {
                result += CreationDate.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
