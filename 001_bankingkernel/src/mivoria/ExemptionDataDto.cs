/*
 * Carries one exemption record: validity year and dates, bank and institute codes, the amounts
 * granted, remaining and used, the submission details, and the accounts it covers. Json.NET maps
 * each property to the camelCase key in its attribute. ToString appends, after the base text,
 * every set date and amount object and every non-empty string in declaration order, each followed
 * by three spaces. The long fields and the account list do not appear in the text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class ExemptionDataDto : DtoBase
    {
        /// <summary>
        /// Initialized empty, so a record without an "accounts" key still yields a usable list.
        /// </summary>
        [JsonProperty("accounts")]
        public List<AccountDto> Accounts { get; set; } = new List<AccountDto>();
        public ExemptionDataDto()
        {
            ClassName = "ExemptionDataDto";
        }
        /// <summary>
        /// Long fields default to zero when their key is missing, so a zero here cannot be told
        /// apart from an absent value.
        /// </summary>
        [JsonProperty("yearOfValidity")]
        public long YearOfValidity { get; set; }
        [JsonProperty("countryCode")]
        public long CountryCode { get; set; }
        [JsonProperty("bankCodeNumber")]
        public string BankCodeNumber { get; set; }
        [JsonProperty("instituteCode")]
        public long InstituteCode { get; set; }
        [JsonProperty("markFsaNv")]
        public string MarkFsaNv { get; set; }
        [JsonProperty("validFromDate")]
        public DateTimeDto ValidFromDate { get; set; }
        [JsonProperty("validToDate")]
        public DateTimeDto ValidToDate { get; set; }
        /// <summary>
        /// Each amount object is stored as received; this class computes nothing from the three
        /// amounts and does not relate them to one another.
        /// </summary>
        [JsonProperty("exemptionAmount")]
        public AmountDto ExemptionAmount { get; set; }
        [JsonProperty("maritalStatus")]
        public string MaritalStatus { get; set; }
        [JsonProperty("restExemptionAmount")]
        public AmountDto RestExemptionAmount { get; set; }
        [JsonProperty("utilizationAmount")]
        public AmountDto UtilizationAmount { get; set; }
        [JsonProperty("orderNumberTaxAuthorities")]
        public string OrderNumberTaxAuthorities { get; set; }
        [JsonProperty("submissionDate")]
        public DateTimeDto SubmissionDate { get; set; }
        [JsonProperty("orderIdentification")]
        public string OrderIdentification { get; set; }

        /// <summary>
        /// Example: base text "B", BankCodeNumber "1000", a ValidFromDate whose text is "D", and
        /// MaritalStatus "" give "B   1000   D   ". The empty status adds neither text nor
        /// separator.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (BankCodeNumber != null && BankCodeNumber.Length > 0)
            {
                result += BankCodeNumber.ToString();
                result += "   ";
            }
            if (MarkFsaNv != null && MarkFsaNv.Length > 0)
            {
                result += MarkFsaNv.ToString();
                result += "   ";
            }
            if (ValidFromDate != null)
            {
                result += ValidFromDate.ToString();
                result += "   ";
            }
            if (ValidToDate != null)
            {
                result += ValidToDate.ToString();
                result += "   ";
            }
            if (ExemptionAmount != null)
            {
                result += ExemptionAmount.ToString();
                result += "   ";
            }
            if (MaritalStatus != null && MaritalStatus.Length > 0)
            {
                result += MaritalStatus.ToString();
                result += "   ";
            }
            if (RestExemptionAmount != null)
            {
                result += RestExemptionAmount.ToString();
                result += "   ";
            }
            if (UtilizationAmount != null)
            {
                result += UtilizationAmount.ToString();
                result += "   ";
            }
            if (OrderNumberTaxAuthorities != null && OrderNumberTaxAuthorities.Length > 0)
            {
                result += OrderNumberTaxAuthorities.ToString();
                result += "   ";
            }
            if (SubmissionDate != null)
            {
                result += SubmissionDate.ToString();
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
