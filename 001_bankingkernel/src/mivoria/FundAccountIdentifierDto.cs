/*
 * Identifies a fund account by three strings: depot number, sub-account attribute and fund product
 * number, each mapped to JSON by its attribute key. ToString appends the non-empty ones in that
 * order after the base text, with three spaces after each.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Kennzeichnung eines Fondskontos</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class FundAccountIdentifierDto : DtoBase
    {
        public FundAccountIdentifierDto()
        {
            ClassName = "FundAccountIdentifierDto";
        }
        /// <summary>
        /// Because these are strings, a value sent as a JSON string such as "0012" keeps its
        /// leading zeros through a round trip.
        /// </summary>
        [JsonProperty("accountDepotNumber")] public string AccountDepotNumber { get; set; }
        [JsonProperty("subAccountAttribute")] public string SubAccountAttribute { get; set; }
        [JsonProperty("fundProductNumber")] public string FundProductNumber { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (AccountDepotNumber != null && AccountDepotNumber.Length > 0) { r += AccountDepotNumber.ToString(); r += "   "; }
            if (SubAccountAttribute != null && SubAccountAttribute.Length > 0) { r += SubAccountAttribute.ToString(); r += "   "; }
            if (FundProductNumber != null && FundProductNumber.Length > 0) { r += FundProductNumber.ToString(); r += "   "; }
            return r;
        }

    }
}
