/*
 * Pairs EBICS order details with optional order data. Constructors cover an empty object, details
 * only, and details plus data.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class EbicsDto : DtoBase
    {
        public EbicsDto()
        {
            this.ClassName = "EbicsDto";
        }

        /// <summary>
        /// OrderData stays null here, so ToString prints only the details part.
        /// </summary>
        public EbicsDto(EbicsOrderDetailsDto orderDetails)
        {
            this.ClassName = "EbicsDto";
            this.OrderDetails = orderDetails;
        }

        public EbicsDto(EbicsOrderDetailsDto orderDetails, EbicsOrderdataDto orderData)
        {
            this.ClassName = "EbicsDto";
            this.OrderDetails = orderDetails;
            this.OrderData = orderData;
        }

        [JsonProperty("orderDetails")]
        public EbicsOrderDetailsDto OrderDetails {get;set;}
        [JsonProperty("orderData")]
        public EbicsOrderdataDto OrderData {get;set;}

        /// <summary>
        /// Appends each present part's own text after three spaces; the external ids inherited from
        /// DtoBase are never printed.
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.OrderDetails != null)
            {
                ret = ret + this.OrderDetails.ToString();
                ret = ret + "   ";
            }
            if (this.OrderData != null)
            {
                ret = ret + this.OrderData.ToString();
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
