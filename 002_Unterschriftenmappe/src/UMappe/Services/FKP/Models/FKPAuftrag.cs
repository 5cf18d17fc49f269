/*
 * One order entry as deserialized by Newtonsoft.Json. Every property has a private setter, and
 * [JsonProperty] lets the serializer fill it while callers can only read it. Properties that are
 * missing from the JSON keep their defaults: null for strings and 0 for the two counts.
 */
using Newtonsoft.Json;

namespace UMappe.Services.FKP.Models
{
    public class FKPAuftrag
    {
        [JsonProperty]
        public string EbicsAuftragsart { get; private set; }

        [JsonProperty]
        public string DateiId { get; private set; }

        [JsonProperty]
        public string DateiName { get; private set; }

        [JsonProperty]
        public string DateiHash { get; private set; }

        [JsonProperty]
        public int AnzahlSegmente { get; private set; }

        [JsonProperty]
        public int AnzahlZahlungen { get; private set; }

        /// <summary>
        /// Summe and the timestamps stay as raw strings; nothing here parses them, so formatting
        /// and currency handling with Waehrung are left to the consumer.
        /// </summary>
        [JsonProperty]
        public string Summe { get; private set; }

        [JsonProperty]
        public string Waehrung { get; private set; }

        [JsonProperty]
        public string Status { get; private set; }

        [JsonProperty]
        public string Markiert { get; private set; }

        [JsonProperty]
        public string ErstellungsTS { get; private set; }

        [JsonProperty]
        public string AenderungsTS { get; private set; }

        [JsonProperty]
        public string Ablage { get; private set; }

        [JsonProperty]
        public string OrderId { get; private set; }
    }
}
