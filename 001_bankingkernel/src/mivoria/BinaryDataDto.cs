/*
 * Carries a block of binary data as Base64 text, together with a Kind label, for JSON transfer.
 * ToString prints both after the base class text.
 */
using Newtonsoft.Json;
using System;

namespace mivoria
{
    public class BinaryDataDto : DtoBase
    {
        public BinaryDataDto() { ClassName = "BinaryDataDto"; }

        /// <summary>
        /// Sets only the data and the label. DataLength is not derived from dataBase64 here and
        /// stays 0 unless it is set separately.
        /// </summary>
        public BinaryDataDto(string dataBase64, string kind)
        {
            ClassName = "BinaryDataDto";
            DataBase64 = dataBase64;
            Kind = kind;
        }

        [JsonProperty(PropertyName = "kind")]
        public string Kind { get; set; }

        [JsonProperty(PropertyName = "dataLength")]
        public Int64 DataLength { get; set; }

        [JsonProperty(PropertyName = "dataBase64")]
        public string DataBase64 { get; set; }
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            if (Kind != null && Kind.Length > 0)
            {
                res += Kind.ToString();
                res += "   ";
            }
            // The whole Base64 string goes into the output, so the text grows with the size of the
            // data.
            if (DataBase64 != null && DataBase64.Length > 0)
            {
                res += DataBase64.ToString();
                res += "   ";
            }
            return res;
        }
    }
}
