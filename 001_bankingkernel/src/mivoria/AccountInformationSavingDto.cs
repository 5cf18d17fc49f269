/*
 * Holds savings account details as a Newtonsoft.Json data object, including two nested lists of
 * graduation entries, and renders the scalar parts as text. ToString appends the base text and
 * then the date, amount and remark members that are set, each followed by three spaces. The lists
 * and the two Int64 periods are left out of the text.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace mivoria
{
    public class AccountInformationSavingDto : DtoBase
    {
        public AccountInformationSavingDto() { ClassName = "AccountInformationSavingDto"; }

        [JsonProperty(PropertyName = "creationDate")]
        public DateTimeDto CreationDate { get; set; }

        [JsonProperty(PropertyName = "expirationDate")]
        public DateTimeDto ExpirationDate { get; set; }

        [JsonProperty(PropertyName = "agreedSavingRateAmount")]
        public AmountDto AgreedSavingRateAmount { get; set; }

        [JsonProperty(PropertyName = "payedInSavingYearAmount")]
        public AmountDto PayedInSavingYearAmount { get; set; }

        [JsonProperty(PropertyName = "toPayInSavingYearAmount")]
        public AmountDto ToPayInSavingYearAmount { get; set; }

        /// <summary>
        /// Both list properties start as empty lists, so a freshly constructed object can be
        /// iterated without a null check. The lists are serialized but never appear in ToString.
        /// </summary>
        [JsonProperty(PropertyName = "listGraduationOfBonusRates")]
        public List<AccountInformationGraduationOfBonusRatesDto> ListGraduationOfBonusRates { get; set; } = new List<AccountInformationGraduationOfBonusRatesDto>();

        [JsonProperty(PropertyName = "finalRateDate")]
        public DateTimeDto FinalRateDate { get; set; }

        [JsonProperty(PropertyName = "remarks")]
        public string Remarks { get; set; }

        [JsonProperty(PropertyName = "currentBonusRatePercent")]
        public AmountDto CurrentBonusRatePercent { get; set; }

        /// <summary>
        /// NoticePeriod and VestingPeriod default to 0 when the JSON omits them, and neither is
        /// printed.
        /// </summary>
        [JsonProperty(PropertyName = "noticePeriod")]
        public Int64 NoticePeriod { get; set; }

        [JsonProperty(PropertyName = "vestingPeriod")]
        public Int64 VestingPeriod { get; set; }

        [JsonProperty(PropertyName = "listGraduationOfConditions")]
        public List<AccountInformationGraduationOfConditionsDto> ListGraduationOfConditions { get; set; } = new List<AccountInformationGraduationOfConditionsDto>();
        /// <summary>
        /// Output order is CreationDate, ExpirationDate, the three amounts, FinalRateDate, Remarks
        /// and CurrentBonusRatePercent. An empty Remarks string is skipped just like null.
        /// </summary>
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            if (CreationDate != null)
            {
                res += CreationDate.ToString();
                res += "   ";
            }
            if (ExpirationDate != null)
            {
                res += ExpirationDate.ToString();
                res += "   ";
            }
            if (AgreedSavingRateAmount != null)
            {
                res += AgreedSavingRateAmount.ToString();
                res += "   ";
            }
            if (PayedInSavingYearAmount != null)
            {
                res += PayedInSavingYearAmount.ToString();
                res += "   ";
            }
            if (ToPayInSavingYearAmount != null)
            {
                res += ToPayInSavingYearAmount.ToString();
                res += "   ";
            }
            if (FinalRateDate != null)
            {
                res += FinalRateDate.ToString();
                res += "   ";
            }
            if (Remarks != null && Remarks.Length > 0)
            {
                res += Remarks.ToString();
                res += "   ";
            }
            if (CurrentBonusRatePercent != null)
            {
                res += CurrentBonusRatePercent.ToString();
                res += "   ";
            }
            return res;
        }
    }
}
