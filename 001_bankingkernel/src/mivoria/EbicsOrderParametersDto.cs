/*
 * Holds the parameters of an EBICS order as JSON: a list of key-value pairs, a node name and an
 * optional date range. ToString prints only the name and the range.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
    public class EbicsOrderParametersDto : DtoBase
    {
        public EbicsOrderParametersDto() { ClassName = "EbicsOrderParametersDto"; }

        /// <summary>
        /// Starts as an empty list, so pairs can be added directly after construction.
        /// </summary>
        [JsonProperty(PropertyName = "keyValuePairs")]
        public List<EbicsKeyValuePairDto> KeyValuePairs { get; set; } = new List<EbicsKeyValuePairDto>();

        [JsonProperty(PropertyName = "nodeName")]
        public string NodeName { get; set; }

        [JsonProperty(PropertyName = "dateRange")]
        public EbicsDateRangeDto DateRange { get; set; }
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            if (NodeName != null && NodeName.Length > 0)
            {
                res += NodeName.ToString();
                res += "   ";
            }
            if (DateRange != null)
            {
                res += DateRange.ToString();
                res += "   ";
            }
            return res;
        }
    }
}
