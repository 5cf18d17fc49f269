using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'EbicsOrderDetailsDto'
     * It contains explanations for every property of the DTO
     */
    public class EbicsOrderDetailsDto : DtoBase
    {
        /// <summary>
        /// ClassName carries the exact type name; keep it in step if the class is renamed.
        /// </summary>
        public EbicsOrderDetailsDto()
        {
            ClassName = "EbicsOrderDetailsDto";
        }

        //no
        //Alphanumeric, length: 3, nullable: false
        //EBICS order type
        [JsonProperty("orderType")]
        public string OrderType { get; set; }

        //no
        //Alphanumeric, length: 4, nullable: false
        //EBICS order ID
        [JsonProperty("orderID")]
        public string OrderID { get; set; }

        //no
        //Alphanumeric, length: 1-50, nullable: false
        //Order type/property in acc. w. EBICS
        [JsonProperty("orderAttribute")]
        public string OrderAttribute { get; set; }

        //no
        //Dto, nullable: false
        //EBICS order parameter
        [JsonProperty("orderParameters")]
        public EbicsOrderParametersDto OrderParameters { get; set; }



        /// <summary>
        /// Writes the base text, then OrderType, OrderID, OrderAttribute and OrderParameters in
        /// that order, each followed by three spaces. Null or empty values leave no trace, and the
        /// output always ends with three spaces.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (OrderType != null && OrderType.Length > 0)
            {
                result += ((object)OrderType).ToString();
                result += "   ";
            }
            if (OrderID != null && OrderID.Length > 0)
            {
                result += ((object)OrderID).ToString();
                result += "   ";
            }
            if (OrderAttribute != null && OrderAttribute.Length > 0)
            {
                result += ((object)OrderAttribute).ToString();
                result += "   ";
            }
            if (OrderParameters != null)
            {
                result += OrderParameters.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
