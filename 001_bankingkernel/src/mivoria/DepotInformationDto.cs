/*
 * Describes one depot snapshot: its entries, its account, two timestamps and a total value, bound
 * by Json.NET to camelCase keys. ToString writes the base text and then only the object-typed
 * parts that are set (dates, account, total amount), each as the object's own text plus three
 * spaces. The number, the activity flag and the entry list are left out of the text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class DepotInformationDto : DtoBase
    {
        /// <summary>
        /// Starts as an empty list, so it is not null unless the JSON sets it explicitly to null.
        /// </summary>
        [JsonProperty("depotEntries")]
        public List<DepotEntryDto> DepotEntries { get; set; } = new List<DepotEntryDto>();
        public DepotInformationDto()
        {
            ClassName = "DepotInformationDto";
        }
        [JsonProperty("depotInformationNumber")]
        public long DepotInformationNumber { get; set; }
        [JsonProperty("creationDate")]
        public DateTimeDto CreationDate { get; set; }
        [JsonProperty("depotInformationDateTime")]
        public DateTimeDto DepotInformationDateTime { get; set; }
        [JsonProperty("depotAccount")]
        public AccountDto DepotAccount { get; set; }
        [JsonProperty("totalValueOfContentAmount")]
        public AmountDto TotalValueOfContentAmount { get; set; }
        /// <summary>
        /// As a plain bool this reads as false whenever the JSON lacks the key, so a missing key
        /// and an explicit false look the same.
        /// </summary>
        [JsonProperty("attributeForActivity")]
        public bool AttributeForActivity { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (CreationDate != null)
            {
                result += CreationDate.ToString();
                result += "   ";
            }
            if (DepotInformationDateTime != null)
            {
                result += DepotInformationDateTime.ToString();
                result += "   ";
            }
            if (DepotAccount != null)
            {
                result += DepotAccount.ToString();
                result += "   ";
            }
            if (TotalValueOfContentAmount != null)
            {
                result += TotalValueOfContentAmount.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
