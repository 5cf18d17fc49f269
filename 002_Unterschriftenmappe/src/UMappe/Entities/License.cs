/*
 * Maps a license record to and from JSON with Newtonsoft.Json, where each JsonProperty attribute
 * fixes the camelCase key regardless of the C# property name. Json.NET builds an instance through
 * the parameterless constructor, then assigns only the keys present in the JSON.
 */
using System;
using Newtonsoft.Json;

namespace UMappe.Entities
{
    public class License
    {
        /// <summary>
        /// license UUID
        /// </summary>
        [JsonProperty(PropertyName = "uuid")]
        public string Uuid { get; set; }

        [JsonProperty(PropertyName = "bankCode")]
        public string BankCode { get; set; }

        /// <summary>
        /// true if license expired
        /// </summary>
        [JsonProperty(PropertyName = "expired")]
        public bool Expired { get; set; }

        /// <summary>
        /// expiration date
        /// </summary>
        [JsonProperty(PropertyName = "expirationDate")]
        public string ExpirationDate { get; set; }


        /// <summary>
        /// Kept as a raw string like ExpirationDate; nothing here parses or compares the two dates.
        /// </summary>
        [JsonProperty(PropertyName = "originalExpirationDate")]
        public string OriginalExpirationDate { get; set; }

        [JsonProperty(PropertyName = "instituteCode")]
        public string InstituteCode { get; set; }

        /// <summary>
        /// type of license
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public int Type { get; set; }


        /// <summary>
        /// contact phone number
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        /// <summary>
        /// contact text
        /// </summary>
        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; }

        [JsonProperty(PropertyName = "contactFormAllowed")]
        public bool ContactFormAllowed { get; set; }

        [JsonProperty(PropertyName = "supportedProduct")]
        public string SupportedProduct { get; set; }

        [JsonProperty(PropertyName = "ben")]
        public string Ben { get; set; }

        [JsonProperty(PropertyName = "contactText")]
        public string ContactText { get; set; }

        /// <summary>
        /// This has no initializer, so it stays null when the key is missing from the JSON rather
        /// than becoming an empty array.
        /// </summary>
        [JsonProperty(PropertyName = "bankCodesPossible")]
        public string[] BankCodesPossible { get; set; }

        public License()
        {

            // Every new instance gets an id here; during deserialization a "uuid" key replaces it,
            // otherwise the generated value remains.
            Uuid = Guid.NewGuid().ToString();
        }
    }

}
