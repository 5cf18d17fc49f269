/*
 * Pairs a number, held as a string, with a qualifier string, and renders both after the base text
 * when they are non-empty.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class OrderStatusInternQualifiedNumberDto : DtoBase
    {
        public OrderStatusInternQualifiedNumberDto()
        {
            ClassName = "OrderStatusInternQualifiedNumberDto";
        }
        [JsonProperty("number")]
        public string Number { get; set; }
        [JsonProperty("qualifier")]
        public string Qualifier { get; set; }

        /// <summary>
        /// With base text "B", Number "7" and Qualifier null, the result is "B   7   ". Number
        /// always comes before Qualifier in the output.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (Number != null && Number.Length > 0)
            {
                result += Number.ToString();
                result += "   ";
            }
            if (Qualifier != null && Qualifier.Length > 0)
            {
                result += Qualifier.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
