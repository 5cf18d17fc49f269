/*
 * Extends the SEPA debit data with an execution date, a descriptor, an order id and optional
 * change and delete permissions. ToString appends the date and the non-empty strings to the
 * inherited text.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class SepaScheduledDebitDto : SepaDebitDto
    {
        public SepaScheduledDebitDto()
        {
            ClassName = "SepaScheduledDebitDto";
        }

        /// <summary>
        /// Neither constructor chains to the other, so both set ClassName. This one also presets
        /// the inherited remitter account.
        /// </summary>
        public SepaScheduledDebitDto(AccountDto remitterAccount)

        {
            ClassName = "SepaScheduledDebitDto";
            RemitterAccount = remitterAccount;
        }
        [JsonProperty("executionDate")]
        public DateTimeDto ExecutionDate { get; set; }
        [JsonProperty("sepaDescriptor")]
        public string SepaDescriptor { get; set; }
        [JsonProperty("orderIdentification")]
        public string OrderIdentification { get; set; }
        /// <summary>
        /// Nullable, so an unset permission stays null and is distinct from an explicit false.
        /// Neither flag appears in ToString.
        /// </summary>
        [JsonProperty("changeAllowed")]
        public bool? ChangeAllowed { get; set; }
        [JsonProperty("deleteAllowed")]
        public bool? DeleteAllowed { get; set; }

        public override string ToString()
        {
            // Starts from SepaDebitDto's own text.
            string result = base.ToString();
            result += "   ";
            if (ExecutionDate != null)
            {
                result += ExecutionDate.ToString();
                result += "   ";
            }
            if (SepaDescriptor != null && SepaDescriptor.Length > 0)
            {
                result += SepaDescriptor.ToString();
                result += "   ";
            }
            if (OrderIdentification != null && OrderIdentification.Length > 0)
            {
                result += OrderIdentification.ToString();
                result += "   ";
            }

            return result;
        }
    }
}
