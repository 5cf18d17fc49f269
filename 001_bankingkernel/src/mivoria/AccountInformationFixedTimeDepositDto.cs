/*
 * Carries the details of a fixed-term deposit as a JSON-mapped data object derived from DtoBase.
 * Sums, dates and linked accounts are nested AmountDto, DateTimeDto and AccountDto values.
 * Newtonsoft.Json reads and writes each property under the fixed key given in its JsonProperty
 * attribute. ToString builds a one-line text form from the base class text and every set value in
 * declaration order, with three spaces after each piece. The constructor only stamps ClassName;
 * every other member keeps its default until a caller or deserialization sets it.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class AccountInformationFixedTimeDepositDto : DtoBase
    {
        /// <summary>
        /// Sets the inherited ClassName to a literal copy of the type name, so renaming the class
        /// does not change this string unless the literal is edited as well.
        /// </summary>
        public AccountInformationFixedTimeDepositDto()
        {
            ClassName = "AccountInformationFixedTimeDepositDto";
        }

        /// <summary>
        /// The wire format depends on the JSON key string, not the property name: renaming the
        /// property leaves serialized data intact, but editing the key does not.
        /// </summary>
        [JsonProperty("investmentAmount")]
        public AmountDto InvestmentAmount { get; set; }

        [JsonProperty("investmentDate")]
        public DateTimeDto InvestmentDate { get; set; }

        [JsonProperty("expirationDate")]
        public DateTimeDto ExpirationDate { get; set; }

        [JsonProperty("interestRatePercent")]
        public AmountDto InterestRatePercent { get; set; }

        [JsonProperty("interestMethodCode")]
        public string InterestMethodCode { get; set; }

        [JsonProperty("reinforcementCode")]
        public string ReinforcementCode { get; set; }

        [JsonProperty("interestPeriod")]
        public string InterestPeriod { get; set; }

        [JsonProperty("interestPaymentDateCode")]
        public string InterestPaymentDateCode { get; set; }

        /// <summary>
        /// As a plain long this is 0 when the key is absent, so a missing value and an explicit 0
        /// look the same after deserialization. It is the one property that ToString leaves out.
        /// </summary>
        [JsonProperty("periodInMonth")]
        public long PeriodInMonth { get; set; }

        [JsonProperty("startOfAmortisationDate")]
        public DateTimeDto StartOfAmortisationDate { get; set; }

        /// <summary>
        /// Keys are matched exactly as written, spelling included, so this string must stay
        /// identical to the one the other side sends.
        /// </summary>
        [JsonProperty("periodeOfAmortisationCode")]
        public string PeriodeOfAmortisationCode { get; set; }

        [JsonProperty("redemptionDateCode")]
        public string RedemptionDateCode { get; set; }

        [JsonProperty("redemptionAmount")]
        public AmountDto RedemptionAmount { get; set; }

        [JsonProperty("timeValueAmount")]
        public AmountDto TimeValueAmount { get; set; }

        [JsonProperty("creditAtMaturityAmount")]
        public AmountDto CreditAtMaturityAmount { get; set; }

        [JsonProperty("retirementAccount")]
        public AccountDto RetirementAccount { get; set; }

        [JsonProperty("interestCreditAccount")]
        public AccountDto InterestCreditAccount { get; set; }

        /// <summary>
        /// Builds the string by repeated concatenation: the base text, three spaces, then each set
        /// member followed by three spaces. Example: with base text "B", InvestmentAmount rendering
        /// as "A" and only InterestMethodCode = "X" otherwise set, the result is "B   A   X   ".
        /// Every piece ends with the separator, so the result always ends in three spaces. An
        /// object with nothing set yields just the base text plus three spaces.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            // A nested object is appended through its own ToString and skipped entirely when null.
            // Absent values leave no placeholder, so the position of a given field shifts from one
            // output to the next.
            if (InvestmentAmount != null)
            {
                result += InvestmentAmount.ToString();
                result += "   ";
            }

            if (InvestmentDate != null)
            {
                result += InvestmentDate.ToString();
                result += "   ";
            }

            if (ExpirationDate != null)
            {
                result += ExpirationDate.ToString();
                result += "   ";
            }

            if (InterestRatePercent != null)
            {
                result += InterestRatePercent.ToString();
                result += "   ";
            }

            // String members need both checks: null and "" are both skipped, so an empty code
            // cannot be told apart from a missing one in the output.
            if (InterestMethodCode != null && InterestMethodCode.Length > 0)
            {
                result += InterestMethodCode;
                result += "   ";
            }

            if (ReinforcementCode != null && ReinforcementCode.Length > 0)
            {
                result += ReinforcementCode;
                result += "   ";
            }

            if (InterestPeriod != null && InterestPeriod.Length > 0)
            {
                result += InterestPeriod;
                result += "   ";
            }

            if (InterestPaymentDateCode != null && InterestPaymentDateCode.Length > 0)
            {
                result += InterestPaymentDateCode;
                result += "   ";
            }

            if (StartOfAmortisationDate != null)
            {
                result += StartOfAmortisationDate.ToString();
                result += "   ";
            }

            if (PeriodeOfAmortisationCode != null && PeriodeOfAmortisationCode.Length > 0)
            {
                result += PeriodeOfAmortisationCode;
                result += "   ";
            }

            if (RedemptionDateCode != null && RedemptionDateCode.Length > 0)
            {
                result += RedemptionDateCode;
                result += "   ";
            }

            if (RedemptionAmount != null)
            {
                result += RedemptionAmount.ToString();
                result += "   ";
            }

            if (TimeValueAmount != null)
            {
                result += TimeValueAmount.ToString();
                result += "   ";
            }

            if (CreditAtMaturityAmount != null)
            {
                result += CreditAtMaturityAmount.ToString();
                result += "   ";
            }

            if (RetirementAccount != null)
            {
                result += RetirementAccount.ToString();
                result += "   ";
            }

            if (InterestCreditAccount != null)
            {
                result += InterestCreditAccount.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
