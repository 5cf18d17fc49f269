/*
 * Holds one monetary amount for JSON exchange: a long Value and Precision, a currency code and an
 * optional preformatted AmountStr. ToString shows only the two text fields.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class AmountDto : DtoBase
    {
        public AmountDto()
        {
            this.ClassName = "AmountDto";
        }

        /// <summary>
        /// Sets the same className discriminator as the empty constructor, so an amount built in
        /// code deserializes back as AmountDto.
        /// </summary>
        public AmountDto(long value, long precision, string currency)
        {
            this.ClassName = "AmountDto";
            this.Value = value;
            this.Precision = precision;
            this.Currency = currency;
        }

        [JsonProperty("amountStr")]
        public string AmountStr {get;set;}
        [JsonProperty("value")]
        public long Value {get;set;}
        [JsonProperty("precision")]
        public long Precision {get;set;}
        [JsonProperty("currency")]
        public string Currency {get;set;}

        /// <summary>
        /// Prints only non-empty text fields, each followed by three spaces; AmountStr "12,50" with
        /// Currency "EUR" gives "   12,50   EUR   ". Value and Precision never appear.
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.AmountStr != null && this.AmountStr.Length > 0)
            {
                ret = ret + this.AmountStr;
                ret = ret + "   ";
            }
            if (this.Currency != null && this.Currency.Length > 0)
            {
                ret = ret + this.Currency;
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
