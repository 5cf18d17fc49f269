/*
 * Holds a client authorization response: key data, bank and user process data as strings, plus a
 * flag for whether data must be sent encrypted. Each property is mapped to a camelCase JSON key
 * for Json.NET. ToString appends the non-empty strings after the base text.
 */
using System;
using Newtonsoft.Json;
namespace mivoria {
    public class UcaClientAuthorizationResponseDto : DtoBase {

        // Construktor
        public UcaClientAuthorizationResponseDto() {
            ClassName = "UcaClientAuthorizationResponseDto";
        }

        /*
         * Verschlüsselungsdaten zur vorliegenden ClientAuthorizationResponse
         */
        [JsonProperty("keyData")]
        public string KeyData { get; set; }

        /*
         * KennzeicheDatenverschlüsselung ob die Daten verschlüsselt gesendet werden müssen
         */
        [JsonProperty("ucaDataEncryptionMark")]
        public bool UcaDataEncryptionMark { get; set; }

        /*
         * Bankprozessdaten-Uca
         */
        [JsonProperty("bpdUca")]
        public string BpdUca { get; set; }

        /*
         * Userprozessdaten-Uca
         */
        [JsonProperty("updUca")]
        public string UpdUca { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            string result = base.ToString();
            result += "   ";
            // Only the three strings are listed. UcaDataEncryptionMark is a bool and never
            // appears, so its value cannot be read from this text.
            if(KeyData != null && KeyData.Length > 0) {
                result += KeyData.ToString();
                result += "   ";
            }
            if(BpdUca != null && BpdUca.Length > 0) {
                result += BpdUca.ToString();
                result += "   ";
            }
            if(UpdUca != null && UpdUca.Length > 0) {
                result += UpdUca.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
