/*
 * Client authorization data: a manufacturer id, numeric signature and encryption methods, a key
 * number and key version, a dialog id and the signature data, each under its JSON name.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class UcaClientAuthorizationDto : DtoBase
    {
        public UcaClientAuthorizationDto() : base()
        {
            ClassName = "UcaClientAuthorizationDto";
        }

        [JsonProperty("manufacturerId")]
        public string ManufacturerId { get; set; }

        [JsonProperty("signatureMethod")]
        public long SignatureMethod { get; set; }

        [JsonProperty("encryptionMethod")]
        public long EncryptionMethod { get; set; }

        [JsonProperty("keyNumber")]
        public long KeyNumber { get; set; }

        [JsonProperty("keyVersion")]
        public long KeyVersion { get; set; }

        [JsonProperty("dialogId")]
        public string DialogId { get; set; }

        [JsonProperty("signatureData")]
        public string SignatureData { get; set; }

        /// <summary>
        /// Only manufacturer id, dialog id and signature data are printed, each when it is not
        /// empty and each followed by three spaces. The four numeric fields never appear, so two
        /// objects that differ only in method or key values give the same text.
        /// </summary>
        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (ManufacturerId != null && ManufacturerId.Length > 0)
            {
                s += ManufacturerId.ToString();
                s += "   ";
            }
            if (DialogId != null && DialogId.Length > 0)
            {
                s += DialogId.ToString();
                s += "   ";
            }
            if (SignatureData != null && SignatureData.Length > 0)
            {
                s += SignatureData.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
