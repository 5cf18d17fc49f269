using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'TanInformationDto'
     * It contains explanations for every property of the DTO
     */
    public class TanInformationDto : DtoBase
    {
        public TanInformationDto()
        {
            ClassName = "TanInformationDto";
        }

        //Numeric, range: 01-99, nullable: false
        //TAN use oriented to customer
        [JsonProperty("tanConsumptionIndicator")]
        public long TanConsumptionIndicator { get; set; }

        //Numeric, range: 0, 1, 2 or 3, nullable: false
        //TAN-Use explanation
        [JsonProperty("tanConsumptionExplanation")]
        public long TanConsumptionExplanation { get; set; }

        //Numeric, range: 00000-99999, nullable: false
        //Tan numb
        [JsonProperty("tan")]
        public long Tan { get; set; }

        //Dto, nullable: false
        //TAN consumption date/time
        [JsonProperty("tanConsumptionDateTime")]
        public DateTimeDto TanConsumptionDateTime { get; set; }

        //7 digit account number and identifier; 9 digit bank code and identifier; account name 1, account name 2, currency identifier of the account; BIC and IBAN
        //Dto, nullable: false
        //Charges / billing account
        [JsonProperty("chargesBillingAccount")]
        public AccountDto ChargesBillingAccount { get; set; }

        //7 digit account number and identifier; 9 digit bank code and identifier; account name 1, account name 2, currency identifier of the account; BIC and IBAN
        //Dto, nullable: false
        //Transaction account
        [JsonProperty("transactionAccount")]
        public AccountDto TransactionAccount { get; set; }



        /// <summary>
        /// Only the three DTO properties appear. TanConsumptionIndicator, TanConsumptionExplanation
        /// and Tan are long values and are never written. A null DTO is skipped, even though all
        /// three are marked nullable: false.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (TanConsumptionDateTime != null)
            {
                result += TanConsumptionDateTime.ToString();
                result += "   ";
            }
            if (ChargesBillingAccount != null)
            {
                result += ChargesBillingAccount.ToString();
                result += "   ";
            }
            if (TransactionAccount != null)
            {
                result += TransactionAccount.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
