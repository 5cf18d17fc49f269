/*
 * Describes a SEPA reference account as a JSON-mapped DtoBase object: an AccountDto connection
 * plus two receiver name lines, an account kind and a product description. ToString lists each set
 * value in declaration order, with three spaces after each.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class SepaReferenceAccountDto : DtoBase
    {
        public SepaReferenceAccountDto()
        {
            ClassName = "SepaReferenceAccountDto";
        }

        /// <summary>
        /// Appended through AccountDto's own ToString, and skipped when null.
        /// </summary>
        [JsonProperty("accountConnection")]
        public AccountDto AccountConnection { get; set; }

        /// <summary>
        /// The two name lines are stored and printed separately. If ReceiverName1 is empty and
        /// ReceiverName2 is set, only the second appears, with nothing to mark the first as
        /// missing.
        /// </summary>
        [JsonProperty("receiverName1")]
        public string ReceiverName1 { get; set; }

        [JsonProperty("receiverName2")]
        public string ReceiverName2 { get; set; }

        /// <summary>
        /// Unlike UpdDto.AccountKind, which is a long, this is a string, so values do not carry
        /// over between the two types without conversion.
        /// </summary>
        [JsonProperty("accountKind")]
        public string AccountKind { get; set; }

        [JsonProperty("productDescription")]
        public string ProductDescription { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (AccountConnection != null)
            {
                result += AccountConnection.ToString();
                result += "   ";
            }

            if (ReceiverName1 != null && ReceiverName1.Length > 0)
            {
                result += ReceiverName1;
                result += "   ";
            }

            if (ReceiverName2 != null && ReceiverName2.Length > 0)
            {
                result += ReceiverName2;
                result += "   ";
            }

            if (AccountKind != null && AccountKind.Length > 0)
            {
                result += AccountKind;
                result += "   ";
            }

            if (ProductDescription != null && ProductDescription.Length > 0)
            {
                result += ProductDescription;
                result += "   ";
            }
            return result;
        }
    }
}
