/*
 * Describes one overdraft interest-rate group of an account: the grouping kind, the credit line
 * and three percentage rates. The amounts are held as AmountDto values, and every property is
 * bound to a camelCase JSON key through Json.NET attributes. The constructor stores the class name
 * in the inherited ClassName, and ToString appends the values that are set after the base text.
 */
using System;
using Newtonsoft.Json;
namespace mivoria {
    public class AccountInformationOverdraftInterestRatesDto : DtoBase {

        // Construktor
        public AccountInformationOverdraftInterestRatesDto() {
            ClassName = "AccountInformationOverdraftInterestRatesDto";
        }

        /*
         * Art der Zinssatz-Gruppierung
         */
        [JsonProperty("rateKind")]
        public string RateKind { get; set; }

        /*
         * Valuta-Kreditlinie Betrag
         */
        [JsonProperty("creditLineAmount")]
        public AmountDto CreditLineAmount { get; set; }

        /*
         * Gesamtzinssatz in v.H
         */
        [JsonProperty("totalInterestPercent")]
        public AmountDto TotalInterestPercent { get; set; }

        /*
         * Überziehungssollzinssatz in v.H
         */
        [JsonProperty("debitOverdraftInterestPercent")]
        public AmountDto DebitOverdraftInterestPercent { get; set; }

        /*
         * Sondersitzzinssatz in v.H.
         */
        [JsonProperty("overdraftInterestPercent")]
        public AmountDto OverdraftInterestPercent { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            string result = base.ToString();
            result += "   ";
            // RateKind counts only when it is both non-null and non-empty. An empty string is
            // skipped just like null, so no blank slot appears in the output.
            if(RateKind != null && RateKind.Length > 0) {
                result += RateKind.ToString();
                result += "   ";
            }
            // The AmountDto fields are tested for null only and rendered through their own
            // ToString, in the order the properties are declared.
            if(CreditLineAmount != null) {
                result += CreditLineAmount.ToString();
                result += "   ";
            }
            if(TotalInterestPercent != null) {
                result += TotalInterestPercent.ToString();
                result += "   ";
            }
            if(DebitOverdraftInterestPercent != null) {
                result += DebitOverdraftInterestPercent.ToString();
                result += "   ";
            }
            if(OverdraftInterestPercent != null) {
                result += OverdraftInterestPercent.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
