/*
 * Holds one security statement from an order status: trade and billing dates, amounts, trading
 * place, depot and payment accounts, the security's description and payment terms. It also carries
 * lists of designations, qualified dates, courses, numbers and certificate counts. Json.NET binds
 * each property to the key in its JsonProperty attribute. ToString appends to the base text every
 * set object and every non-empty string in declaration order, each followed by three spaces. The
 * five lists and the two long fields never appear in that text, so two statements that differ only
 * there print the same.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class OrderStatusSecurityStatementDto : DtoBase
    {
        /// <summary>
        /// All five lists start empty, so a statement lacking any of these keys still gives an
        /// empty list to iterate, not null.
        /// </summary>
        [JsonProperty("securityDesignations")]
        public List<string> SecurityDesignations { get; set; } = new List<string>();
        /// <summary>
        /// Entries are OrderStatusInternQualifiedDateDto objects. The numeric identifiers below use
        /// OrderStatusInternQualifiedNumberDto, which pairs a number string with a qualifier.
        /// </summary>
        [JsonProperty("fixedRateSecurityPapers")]
        public List<OrderStatusInternQualifiedDateDto> FixedRateSecurityPapers { get; set; } = new List<OrderStatusInternQualifiedDateDto>();
        [JsonProperty("coursesOffers")]
        public List<OrderStatusInternQualifiedCourseDto> CoursesOffers { get; set; } = new List<OrderStatusInternQualifiedCourseDto>();
        [JsonProperty("numericIdentifiers")]
        public List<OrderStatusInternQualifiedNumberDto> NumericIdentifiers { get; set; } = new List<OrderStatusInternQualifiedNumberDto>();
        /// <summary>
        /// Certificate counts arrive as strings, so any conversion to numbers is up to the reader.
        /// </summary>
        [JsonProperty("numberOfCertificates")]
        public List<string> NumberOfCertificates { get; set; } = new List<string>();
        public OrderStatusSecurityStatementDto()
        {
            // The base constructor runs first, so this value replaces whatever class name it
            // stored.
            ClassName = "OrderStatusSecurityStatementDto";
        }
        [JsonProperty("referenceOfSender")]
        public string ReferenceOfSender { get; set; }
        [JsonProperty("creationDateTime")]
        public DateTimeDto CreationDateTime { get; set; }
        [JsonProperty("tradeDate")]
        public DateTimeDto TradeDate { get; set; }
        [JsonProperty("billingDate")]
        public DateTimeDto BillingDate { get; set; }
        [JsonProperty("finaleCourse")]
        public AmountDto FinaleCourse { get; set; }
        /// <summary>
        /// Zero when the key is absent, as is SecurityReferenceKind below.
        /// </summary>
        [JsonProperty("numberOfAccumulatedDays")]
        public long NumberOfAccumulatedDays { get; set; }
        [JsonProperty("tradingPlace")]
        public string TradingPlace { get; set; }
        [JsonProperty("burseIdentificationCode")]
        public string BurseIdentificationCode { get; set; }
        [JsonProperty("billingAmount")]
        public AmountDto BillingAmount { get; set; }
        [JsonProperty("termsOfTransaction")]
        public string TermsOfTransaction { get; set; }
        [JsonProperty("executiveInstitute")]
        public string ExecutiveInstitute { get; set; }
        [JsonProperty("depotAccountNumber")]
        public string DepotAccountNumber { get; set; }
        [JsonProperty("bankCodeNumber")]
        public string BankCodeNumber { get; set; }
        [JsonProperty("paymentDepotAccountNumber")]
        public string PaymentDepotAccountNumber { get; set; }
        [JsonProperty("paymentBankCodeNumber")]
        public string PaymentBankCodeNumber { get; set; }
        /// <summary>
        /// The same DepotEntryAdditionalInfoDto type also backs AdditionInfosProperties further
        /// down. The two are independent objects filled from different JSON keys.
        /// </summary>
        [JsonProperty("additionalInformationParties")]
        public DepotEntryAdditionalInfoDto AdditionalInformationParties { get; set; }
        [JsonProperty("quantityAmount")]
        public AmountDto QuantityAmount { get; set; }
        /// <summary>
        /// A numeric kind code kept as received; nothing here limits its range.
        /// </summary>
        [JsonProperty("securityReferenceKind")]
        public long SecurityReferenceKind { get; set; }
        [JsonProperty("securityCode")]
        public string SecurityCode { get; set; }
        [JsonProperty("securityDescription")]
        public string SecurityDescription { get; set; }
        [JsonProperty("methodOfInterestRate")]
        public string MethodOfInterestRate { get; set; }
        [JsonProperty("typeOfSecurities")]
        public string TypeOfSecurities { get; set; }
        [JsonProperty("frequencyOfPayment")]
        public string FrequencyOfPayment { get; set; }
        [JsonProperty("benefitsOfIncome")]
        public string BenefitsOfIncome { get; set; }
        [JsonProperty("statusOfPayment")]
        public string StatusOfPayment { get; set; }
        [JsonProperty("restrictions")]
        public string Restrictions { get; set; }
        /// <summary>
        /// The currency is a free string; nothing in this class compares it with the currencies of
        /// the amount objects.
        /// </summary>
        [JsonProperty("nominalValueCurrency")]
        public string NominalValueCurrency { get; set; }
        [JsonProperty("additionInfosProperties")]
        public DepotEntryAdditionalInfoDto AdditionInfosProperties { get; set; }
        [JsonProperty("priceQualifier")]
        public string PriceQualifier { get; set; }

        /// <summary>
        /// Builds the text by repeated string concatenation, which creates one new string per
        /// append, so the cost grows with the number of set fields.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            // Strings count only when they are non-null and non-empty; an empty string adds
            // neither text nor separator.
            if (ReferenceOfSender != null && ReferenceOfSender.Length > 0)
            {
                result += ReferenceOfSender.ToString();
                result += "   ";
            }
            // Object fields are tested only for null, so a set object whose own text is empty
            // still adds a three-space separator.
            if (CreationDateTime != null)
            {
                result += CreationDateTime.ToString();
                result += "   ";
            }
            if (TradeDate != null)
            {
                result += TradeDate.ToString();
                result += "   ";
            }
            if (BillingDate != null)
            {
                result += BillingDate.ToString();
                result += "   ";
            }
            if (FinaleCourse != null)
            {
                result += FinaleCourse.ToString();
                result += "   ";
            }
            if (TradingPlace != null && TradingPlace.Length > 0)
            {
                result += TradingPlace.ToString();
                result += "   ";
            }
            if (BurseIdentificationCode != null && BurseIdentificationCode.Length > 0)
            {
                result += BurseIdentificationCode.ToString();
                result += "   ";
            }
            if (BillingAmount != null)
            {
                result += BillingAmount.ToString();
                result += "   ";
            }
            if (TermsOfTransaction != null && TermsOfTransaction.Length > 0)
            {
                result += TermsOfTransaction.ToString();
                result += "   ";
            }
            if (ExecutiveInstitute != null && ExecutiveInstitute.Length > 0)
            {
                result += ExecutiveInstitute.ToString();
                result += "   ";
            }
            if (DepotAccountNumber != null && DepotAccountNumber.Length > 0)
            {
                result += DepotAccountNumber.ToString();
                result += "   ";
            }
            if (BankCodeNumber != null && BankCodeNumber.Length > 0)
            {
                result += BankCodeNumber.ToString();
                result += "   ";
            }
            if (PaymentDepotAccountNumber != null && PaymentDepotAccountNumber.Length > 0)
            {
                result += PaymentDepotAccountNumber.ToString();
                result += "   ";
            }
            if (PaymentBankCodeNumber != null && PaymentBankCodeNumber.Length > 0)
            {
                result += PaymentBankCodeNumber.ToString();
                result += "   ";
            }
            // The additional parties info sits between the payment bank code and the quantity in
            // the output, following declaration order.
            if (AdditionalInformationParties != null)
            {
                result += AdditionalInformationParties.ToString();
                result += "   ";
            }
            if (QuantityAmount != null)
            {
                result += QuantityAmount.ToString();
                result += "   ";
            }
            // SecurityReferenceKind, the long just before this field, is skipped in the text.
            if (SecurityCode != null && SecurityCode.Length > 0)
            {
                result += SecurityCode.ToString();
                result += "   ";
            }
            if (SecurityDescription != null && SecurityDescription.Length > 0)
            {
                result += SecurityDescription.ToString();
                result += "   ";
            }
            if (MethodOfInterestRate != null && MethodOfInterestRate.Length > 0)
            {
                result += MethodOfInterestRate.ToString();
                result += "   ";
            }
            if (TypeOfSecurities != null && TypeOfSecurities.Length > 0)
            {
                result += TypeOfSecurities.ToString();
                result += "   ";
            }
            if (FrequencyOfPayment != null && FrequencyOfPayment.Length > 0)
            {
                result += FrequencyOfPayment.ToString();
                result += "   ";
            }
            if (BenefitsOfIncome != null && BenefitsOfIncome.Length > 0)
            {
                result += BenefitsOfIncome.ToString();
                result += "   ";
            }
            if (StatusOfPayment != null && StatusOfPayment.Length > 0)
            {
                result += StatusOfPayment.ToString();
                result += "   ";
            }
            if (Restrictions != null && Restrictions.Length > 0)
            {
                result += Restrictions.ToString();
                result += "   ";
            }
            if (NominalValueCurrency != null && NominalValueCurrency.Length > 0)
            {
                result += NominalValueCurrency.ToString();
                result += "   ";
            }
            if (AdditionInfosProperties != null)
            {
                result += AdditionInfosProperties.ToString();
                result += "   ";
            }
            if (PriceQualifier != null && PriceQualifier.Length > 0)
            {
                result += PriceQualifier.ToString();
                result += "   ";
            }
            // Example: base text "B", ReferenceOfSender "R1", a TradeDate whose text is "T",
            // TradingPlace "" and everything else unset give "B   R1   T   ".
            return result;
        }
    }
}
