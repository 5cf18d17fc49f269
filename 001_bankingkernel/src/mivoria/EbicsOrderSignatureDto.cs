/*
 * Wraps a single order signature, held as a Base64 string, that is serialized under
 * "orderSignatureBase64" and printed after the base text.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class EbicsOrderSignatureDto : DtoBase
    {
        public EbicsOrderSignatureDto() : base()
        {
            ClassName = "EbicsOrderSignatureDto";
        }

        /// <summary>
        /// The string is stored unchanged; it is neither decoded nor checked.
        /// </summary>
        public EbicsOrderSignatureDto(String orderSignatureBase64) : base()
        {
            ClassName = "EbicsOrderSignatureDto";
            OrderSignatureBase64 = orderSignatureBase64;
        }

        [JsonProperty("orderSignatureBase64")]
        public string OrderSignatureBase64 { get; set; }

        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (OrderSignatureBase64 != null && OrderSignatureBase64.Length > 0)
            {
                s += OrderSignatureBase64.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
