/*
 * Describes one position inside an order-book entry; it is the element type of OrderBookDto's
 * position list and a JSON-mapped DtoBase object. ToString appends the base text, then each set
 * member in declaration order with three spaces after each, and all six properties take part.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class OrderBookTransactionPositionDto : DtoBase
    {
        public OrderBookTransactionPositionDto()
        {
            ClassName = "OrderBookTransactionPositionDto";
        }

        /// <summary>
        /// A nested identifier, printed through its own ToString and skipped when null.
        /// </summary>
        [JsonProperty("fundAccountIdentifier")]
        public FundAccountIdentifierDto FundAccountIdentifier { get; set; }

        [JsonProperty("isin")]
        public string Isin { get; set; }

        [JsonProperty("genericName")]
        public string GenericName { get; set; }

        [JsonProperty("initialPaymentBuyoutPrice")]
        public string InitialPaymentBuyoutPrice { get; set; }

        [JsonProperty("bookingKey")]
        public string BookingKey { get; set; }

        [JsonProperty("fundCurrency")]
        public string FundCurrency { get; set; }

        /// <summary>
        /// Strings count only when non-empty. Example: with only Isin "X1" and FundCurrency "EUR"
        /// set, the result is the base text followed by "   X1   EUR   ".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (FundAccountIdentifier != null)
            {
                result += FundAccountIdentifier.ToString();
                result += "   ";
            }

            if (Isin != null && Isin.Length > 0)
            {
                result += Isin;
                result += "   ";
            }

            if (GenericName != null && GenericName.Length > 0)
            {
                result += GenericName;
                result += "   ";
            }

            if (InitialPaymentBuyoutPrice != null && InitialPaymentBuyoutPrice.Length > 0)
            {
                result += InitialPaymentBuyoutPrice;
                result += "   ";
            }

            if (BookingKey != null && BookingKey.Length > 0)
            {
                result += BookingKey;
                result += "   ";
            }

            if (FundCurrency != null && FundCurrency.Length > 0)
            {
                result += FundCurrency;
                result += "   ";
            }
            return result;
        }
    }
}
