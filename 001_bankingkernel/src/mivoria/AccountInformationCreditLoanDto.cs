/*
 * Holds the credit and loan details of an account as a Newtonsoft.Json data object and renders
 * them as one line of text. Each property maps to a fixed camelCase JSON key, so the wire names
 * stay the same even if a C# property is renamed. ToString starts from the base class text and
 * appends each member that has a value, in a fixed order, with three spaces after each part.
 */
using Newtonsoft.Json;
using System;

namespace mivoria
{
    /// <summary>
    /// Amounts and rates are AmountDto objects, dates are DateTimeDto objects, and the schedule
    /// members ending in Code are plain strings. Reference-typed members stay null until they are
    /// set or read from JSON.
    /// </summary>
    public class AccountInformationCreditLoanDto : DtoBase
    {
        /// <summary>
        /// Sets the inherited ClassName to a literal copy of the type name. The literal does not
        /// follow a rename of the class and must be edited by hand.
        /// </summary>
        public AccountInformationCreditLoanDto() { ClassName = "AccountInformationCreditLoanDto"; }

        /// <summary>
        /// JsonProperty fixes the JSON key. Deserialization matches that key to this property, and
        /// serialization writes the property under the same name.
        /// </summary>
        [JsonProperty(PropertyName = "approvedAmount")]
        public AmountDto ApprovedAmount { get; set; }

        [JsonProperty(PropertyName = "stillAvailableAmount")]
        public AmountDto StillAvailableAmount { get; set; }

        [JsonProperty(PropertyName = "totalAmount")]
        public AmountDto TotalAmount { get; set; }

        [JsonProperty(PropertyName = "paymentDebitAccount")]
        public AccountDto PaymentDebitAccount { get; set; }

        /// <summary>
        /// Percent rates reuse AmountDto rather than a numeric type, so they print through
        /// AmountDto.ToString just like the money amounts.
        /// </summary>
        [JsonProperty(PropertyName = "interestRatePercent")]
        public AmountDto InterestRatePercent { get; set; }

        [JsonProperty(PropertyName = "endOfFixedInterestPeriodDate")]
        public DateTimeDto EndOfFixedInterestPeriodDate { get; set; }

        [JsonProperty(PropertyName = "nominalInterestRatePercent")]
        public AmountDto NominalInterestRatePercent { get; set; }

        [JsonProperty(PropertyName = "effectiveInterestRatePercent")]
        public AmountDto EffectiveInterestRatePercent { get; set; }

        [JsonProperty(PropertyName = "repaymentRatePercent")]
        public AmountDto RepaymentRatePercent { get; set; }

        [JsonProperty(PropertyName = "outstandingPaymentAmount")]
        public AmountDto OutstandingPaymentAmount { get; set; }

        [JsonProperty(PropertyName = "agreedLoanRateAmount")]
        public AmountDto AgreedLoanRateAmount { get; set; }

        [JsonProperty(PropertyName = "monthlyLoanRateAmount")]
        public AmountDto MonthlyLoanRateAmount { get; set; }

        [JsonProperty(PropertyName = "agreedRepaymentAmount")]
        public AmountDto AgreedRepaymentAmount { get; set; }

        [JsonProperty(PropertyName = "paymentPeriodCode")]
        public string PaymentPeriodCode { get; set; }

        [JsonProperty(PropertyName = "paymentDateCode")]
        public string PaymentDateCode { get; set; }

        [JsonProperty(PropertyName = "repaymentPeriodCode")]
        public string RepaymentPeriodCode { get; set; }

        [JsonProperty(PropertyName = "maturityDateCode")]
        public string MaturityDateCode { get; set; }

        [JsonProperty(PropertyName = "interestPaymentPeriodCode")]
        public string InterestPaymentPeriodCode { get; set; }

        [JsonProperty(PropertyName = "interestPaymentDateCode")]
        public string InterestPaymentDateCode { get; set; }

        [JsonProperty(PropertyName = "maturityTotalPerformanceDate")]
        public DateTimeDto MaturityTotalPerformanceDate { get; set; }

        /// <summary>
        /// DurationInMonths is a non-nullable Int64, so a JSON payload that omits the key leaves it
        /// at 0.
        /// </summary>
        [JsonProperty(PropertyName = "durationInMonths")]
        public Int64 DurationInMonths { get; set; }

        [JsonProperty(PropertyName = "guaranteeAmount")]
        public AmountDto GuaranteeAmount { get; set; }

        [JsonProperty(PropertyName = "validFromDate")]
        public DateTimeDto ValidFromDate { get; set; }

        [JsonProperty(PropertyName = "guaranteeCommission")]
        public string GuaranteeCommission { get; set; }

        /// <summary>
        /// Limitation is a bool that defaults to false. LimitedToDate is printed independently of
        /// this flag.
        /// </summary>
        [JsonProperty(PropertyName = "limitation")]
        public bool Limitation { get; set; }

        [JsonProperty(PropertyName = "limitedToDate")]
        public DateTimeDto LimitedToDate { get; set; }

        [JsonProperty(PropertyName = "creditorAccount")]
        public AccountDto CreditorAccount { get; set; }

        [JsonProperty(PropertyName = "creditorName")]
        public string CreditorName { get; set; }
        /// <summary>
        /// Builds the text by concatenation: the base text plus three spaces, then each member that
        /// has a value, followed by three spaces. Object members are included when non-null, and
        /// string members when non-null and non-empty. The Int64 and bool members, DurationInMonths
        /// and Limitation, are never included. For example, if only TotalAmount is set and
        /// CreditorName is "X", the result is the base text, three spaces, the TotalAmount text,
        /// three spaces, "X" and three spaces.
        /// </summary>
        public override string ToString()
        {
            // The base class text comes first, so this summary begins with whatever DtoBase
            // prints.
            string res = base.ToString();
            res += "   ";
            if (ApprovedAmount != null)
            {
                res += ApprovedAmount.ToString();
                res += "   ";
            }
            if (StillAvailableAmount != null)
            {
                res += StillAvailableAmount.ToString();
                res += "   ";
            }
            if (TotalAmount != null)
            {
                res += TotalAmount.ToString();
                res += "   ";
            }
            if (PaymentDebitAccount != null)
            {
                res += PaymentDebitAccount.ToString();
                res += "   ";
            }
            if (InterestRatePercent != null)
            {
                res += InterestRatePercent.ToString();
                res += "   ";
            }
            if (EndOfFixedInterestPeriodDate != null)
            {
                res += EndOfFixedInterestPeriodDate.ToString();
                res += "   ";
            }
            if (NominalInterestRatePercent != null)
            {
                res += NominalInterestRatePercent.ToString();
                res += "   ";
            }
            if (EffectiveInterestRatePercent != null)
            {
                res += EffectiveInterestRatePercent.ToString();
                res += "   ";
            }
            if (RepaymentRatePercent != null)
            {
                res += RepaymentRatePercent.ToString();
                res += "   ";
            }
            if (OutstandingPaymentAmount != null)
            {
                res += OutstandingPaymentAmount.ToString();
                res += "   ";
            }
            if (AgreedLoanRateAmount != null)
            {
                res += AgreedLoanRateAmount.ToString();
                res += "   ";
            }
            if (MonthlyLoanRateAmount != null)
            {
                res += MonthlyLoanRateAmount.ToString();
                res += "   ";
            }
            if (AgreedRepaymentAmount != null)
            {
                res += AgreedRepaymentAmount.ToString();
                res += "   ";
            }
            // String members also need a length check, so an empty string is skipped exactly like
            // null and adds no extra separator.
            if (PaymentPeriodCode != null && PaymentPeriodCode.Length > 0)
            {
                res += PaymentPeriodCode.ToString();
                res += "   ";
            }
            if (PaymentDateCode != null && PaymentDateCode.Length > 0)
            {
                res += PaymentDateCode.ToString();
                res += "   ";
            }
            if (RepaymentPeriodCode != null && RepaymentPeriodCode.Length > 0)
            {
                res += RepaymentPeriodCode.ToString();
                res += "   ";
            }
            if (MaturityDateCode != null && MaturityDateCode.Length > 0)
            {
                res += MaturityDateCode.ToString();
                res += "   ";
            }
            if (InterestPaymentPeriodCode != null && InterestPaymentPeriodCode.Length > 0)
            {
                res += InterestPaymentPeriodCode.ToString();
                res += "   ";
            }
            if (InterestPaymentDateCode != null && InterestPaymentDateCode.Length > 0)
            {
                res += InterestPaymentDateCode.ToString();
                res += "   ";
            }
            if (MaturityTotalPerformanceDate != null)
            {
                res += MaturityTotalPerformanceDate.ToString();
                res += "   ";
            }
            if (GuaranteeAmount != null)
            {
                res += GuaranteeAmount.ToString();
                res += "   ";
            }
            if (ValidFromDate != null)
            {
                res += ValidFromDate.ToString();
                res += "   ";
            }
            // GuaranteeCommission is a string, unlike GuaranteeAmount, so it goes through the
            // empty-string check.
            if (GuaranteeCommission != null && GuaranteeCommission.Length > 0)
            {
                res += GuaranteeCommission.ToString();
                res += "   ";
            }
            if (LimitedToDate != null)
            {
                res += LimitedToDate.ToString();
                res += "   ";
            }
            if (CreditorAccount != null)
            {
                res += CreditorAccount.ToString();
                res += "   ";
            }
            if (CreditorName != null && CreditorName.Length > 0)
            {
                res += CreditorName.ToString();
                res += "   ";
            }
            // The result always ends with three spaces, even when no member is set, because the
            // separator after the base text is added unconditionally.
            return res;
        }
    }
}
