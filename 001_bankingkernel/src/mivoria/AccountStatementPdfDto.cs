/*
 * Carries an account statement PDF as a binary payload under the JSON key "accountTransactions".
 * Its text form is the base text, three spaces, then the payload's own text and three more spaces
 * when the payload is set.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class AccountStatementPdfDto : DtoBase
    {
        public AccountStatementPdfDto()
        {
            ClassName = "AccountStatementPdfDto";
        }
        [JsonProperty("accountTransactions")]
        public BinaryDataDto AccountTransactions { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (AccountTransactions != null)
            {
                result += AccountTransactions.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
