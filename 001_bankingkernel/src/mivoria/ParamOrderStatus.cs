/*
 * Parameters for order status requests: allowed request codes, a safety class, two flags and a
 * long limit, read from camelCase JSON keys. ToString shows only the safety class after the base
 * text; the list, the flags and the limit are left out.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamOrderStatus : ParamBase
    {
        /// <summary>
        /// Starts empty, so absent JSON leaves no allowed codes rather than null.
        /// </summary>
        [JsonProperty("allowedRequests")]
        public List<long> AllowedRequests { get; set; } = new List<long>();
        public ParamOrderStatus()
        {
            ClassName = "ParamOrderStatus";
        }
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }
        [JsonProperty("onlySelfIssuedOrdersSelected")]
        public bool OnlySelfIssuedOrdersSelected { get; set; }
        [JsonProperty("orderInformationRequired")]
        public bool OrderInformationRequired { get; set; }
        [JsonProperty("longestLastMoment")]
        public long LongestLastMoment { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                result += SafetyClass.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
