/*
 * Identifies a SEPA order by its current identification and a previous one.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class SepaOrderIdentificationDto : DtoBase
    {
        public SepaOrderIdentificationDto()
        {
            this.ClassName = "SepaOrderIdentificationDto";
        }

        [JsonProperty("orderIdentification")]
        public string OrderIdentification {get;set;}
        [JsonProperty("orderIdentificationOld")]
        public string OrderIdentificationOld {get;set;}

        /// <summary>
        /// OrderIdentification "A1" with OrderIdentificationOld "A0" gives "   A1   A0   "; with
        /// both null or empty the result is just three spaces.
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.OrderIdentification != null && this.OrderIdentification.Length > 0)
            {
                ret = ret + this.OrderIdentification;
                ret = ret + "   ";
            }
            if (this.OrderIdentificationOld != null && this.OrderIdentificationOld.Length > 0)
            {
                ret = ret + this.OrderIdentificationOld;
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
