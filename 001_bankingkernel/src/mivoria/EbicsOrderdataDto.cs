/*
 * Wraps an order's file content as base64 text plus a file name. ToString appends the whole base64
 * string before the file name, so the text grows with the size of the payload; a null or empty
 * value of either is skipped.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class EbicsOrderdataDto : DtoBase
    {
        public EbicsOrderdataDto()
        {
            ClassName = "EbicsOrderdataDto";
        }
        [JsonProperty("dataBase64")]
        public string DataBase64 { get; set; }
        [JsonProperty("filename")]
        public string Filename { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (DataBase64 != null && DataBase64.Length > 0)
            {
                result += DataBase64.ToString();
                result += "   ";
            }
            if (Filename != null && Filename.Length > 0)
            {
                result += Filename.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
