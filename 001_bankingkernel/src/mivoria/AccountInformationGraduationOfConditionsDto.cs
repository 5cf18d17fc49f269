/*
 * Carries one tier of a graduated interest condition: a rate and the investment-amount band it
 * applies to. Each value is an AmountDto bound to a camelCase JSON key through Json.NET
 * attributes. The constructor stores the class name in the inherited ClassName, and ToString
 * builds a space-separated summary on top of the base text.
 */
using System;
using Newtonsoft.Json;
namespace mivoria {
    public class AccountInformationGraduationOfConditionsDto : DtoBase {

        // Construktor
        public AccountInformationGraduationOfConditionsDto() {
            ClassName = "AccountInformationGraduationOfConditionsDto";
        }

        /*
         * Zinssatz in vH
         */
        [JsonProperty("interestRatePercent")]
        public AmountDto InterestRatePercent { get; set; }

        /*
         * Anlagebetrag &gt;=
         */
        [JsonProperty("fromInvestmentAmount")]
        public AmountDto FromInvestmentAmount { get; set; }

        /*
         * Anlagebetrag &lt;
         */
        [JsonProperty("toInvestmentAmount")]
        public AmountDto ToInvestmentAmount { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            // Starts from the base class text, and every value added later is followed by three
            // spaces, so the result always ends with three spaces. With only the rate set, the
            // output is the base text, three spaces, the rate text, three spaces.
            string result = base.ToString();
            result += "   ";
            if(InterestRatePercent != null) {
                result += InterestRatePercent.ToString();
                result += "   ";
            }
            if(FromInvestmentAmount != null) {
                result += FromInvestmentAmount.ToString();
                result += "   ";
            }
            if(ToInvestmentAmount != null) {
                result += ToInvestmentAmount.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
