/*
 * Carries four strings under fixed JSON keys: two payloads named as encrypted JSON, one for
 * license data, plus an initialization vector and a salt.
 */
using Newtonsoft.Json;

namespace UMappe.Entities
{
    public class MigrationData
    {
        [JsonProperty(PropertyName = "cryptedJsonData")]
        public string CryptedJsonData { get; set; }

        [JsonProperty(PropertyName = "cryptedLicenseJsonData")]
        public string CryptedLicenseJsonData { get; set; }

        [JsonProperty(PropertyName = "initializationVector")]
        public string InitializationVector { get; set; }

        [JsonProperty(PropertyName = "salt")]
        public string Salt { get; set; }
    }

}
