/*
 * Describes a fund savings plan as a Newtonsoft.Json data object. It covers the fund, the
 * contribution amount, the execution schedule, the resting and dynamization dates, the paying
 * account and several contract texts. Reference members stay null, and value members stay at 0 or
 * false, until they are set or read from JSON. ToString appends the base text, then each non-null
 * object and non-empty string in declaration order, with three spaces after each. Every Int64 and
 * bool member is left out.
 */
using Newtonsoft.Json;
using System;

namespace mivoria
{
    public class FundSavingsPlanDto : DtoBase
    {
        public FundSavingsPlanDto() { ClassName = "FundSavingsPlanDto"; }

        /// <summary>
        /// OrderIdentification is the first member printed after the base text.
        /// </summary>
        [JsonProperty(PropertyName = "orderIdentification")]
        public string OrderIdentification { get; set; }

        /// <summary>
        /// The fund account is a nested FundAccountIdentifierDto and is printed through its own
        /// ToString.
        /// </summary>
        [JsonProperty(PropertyName = "fundAccountIdentifier")]
        public FundAccountIdentifierDto FundAccountIdentifier { get; set; }

        [JsonProperty(PropertyName = "isin")]
        public string Isin { get; set; }

        [JsonProperty(PropertyName = "genericName")]
        public string GenericName { get; set; }

        [JsonProperty(PropertyName = "fundCurrency")]
        public string FundCurrency { get; set; }

        [JsonProperty(PropertyName = "amountTransaction")]
        public AmountDto AmountTransaction { get; set; }

        /// <summary>
        /// CurrentNumber is an Int64, so a missing JSON key leaves it at 0.
        /// </summary>
        [JsonProperty(PropertyName = "currentNumber")]
        public Int64 CurrentNumber { get; set; }

        [JsonProperty(PropertyName = "payPeriod")]
        public string PayPeriod { get; set; }

        /// <summary>
        /// ExecutionDate is an Int64, not a DateTimeDto like the other date members. It is read and
        /// written as a plain JSON number and is never printed.
        /// </summary>
        [JsonProperty(PropertyName = "executionDate")]
        public Int64 ExecutionDate { get; set; }

        [JsonProperty(PropertyName = "dateFirstExecution")]
        public DateTimeDto DateFirstExecution { get; set; }

        [JsonProperty(PropertyName = "dateLastExecution")]
        public DateTimeDto DateLastExecution { get; set; }

        /// <summary>
        /// DateRestingFrom and DateRestingUntil are independent. Either can be null while the other
        /// is set, and each is printed on its own.
        /// </summary>
        [JsonProperty(PropertyName = "dateRestingFrom")]
        public DateTimeDto DateRestingFrom { get; set; }

        [JsonProperty(PropertyName = "dateRestingUntil")]
        public DateTimeDto DateRestingUntil { get; set; }

        [JsonProperty(PropertyName = "dateNextDynamization")]
        public DateTimeDto DateNextDynamization { get; set; }

        /// <summary>
        /// PeriodDynamization and DynamizationPercentage are whole numbers, so no fractional
        /// percentage can be held here. DynamizationContribution, by contrast, is free text.
        /// </summary>
        [JsonProperty(PropertyName = "periodDynamization")]
        public Int64 PeriodDynamization { get; set; }

        [JsonProperty(PropertyName = "dynamizationContribution")]
        public string DynamizationContribution { get; set; }

        [JsonProperty(PropertyName = "dynamizationPercentage")]
        public Int64 DynamizationPercentage { get; set; }

        /// <summary>
        /// The four bool flags default to false when the JSON omits them, so an absent flag and an
        /// explicit false look the same to callers.
        /// </summary>
        [JsonProperty(PropertyName = "indicatorMasterClearingAccount")]
        public bool IndicatorMasterClearingAccount { get; set; }

        /// <summary>
        /// The paying account is a full AccountDto, while its owner and its institute are separate
        /// strings.
        /// </summary>
        [JsonProperty(PropertyName = "accountConnectionInternational")]
        public AccountDto AccountConnectionInternational { get; set; }

        [JsonProperty(PropertyName = "accountOwner")]
        public string AccountOwner { get; set; }

        [JsonProperty(PropertyName = "instituteName")]
        public string InstituteName { get; set; }

        [JsonProperty(PropertyName = "contractCoded")]
        public string ContractCoded { get; set; }

        [JsonProperty(PropertyName = "contractShortDescription")]
        public string ContractShortDescription { get; set; }

        [JsonProperty(PropertyName = "contractSubType")]
        public string ContractSubType { get; set; }

        [JsonProperty(PropertyName = "markProportionalRate")]
        public bool MarkProportionalRate { get; set; }

        [JsonProperty(PropertyName = "charactConveyorStagesAdaptation")]
        public bool CharactConveyorStagesAdaptation { get; set; }

        [JsonProperty(PropertyName = "indicatorPaymentPeriodAmount")]
        public bool IndicatorPaymentPeriodAmount { get; set; }
        /// <summary>
        /// Example: if Isin is "X", PayPeriod is "" and everything else is empty, the result is the
        /// base text, three spaces, "X" and three spaces. The empty PayPeriod adds nothing.
        /// </summary>
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            if (OrderIdentification != null && OrderIdentification.Length > 0)
            {
                res += OrderIdentification.ToString();
                res += "   ";
            }
            if (FundAccountIdentifier != null)
            {
                res += FundAccountIdentifier.ToString();
                res += "   ";
            }
            if (Isin != null && Isin.Length > 0)
            {
                res += Isin.ToString();
                res += "   ";
            }
            if (GenericName != null && GenericName.Length > 0)
            {
                res += GenericName.ToString();
                res += "   ";
            }
            if (FundCurrency != null && FundCurrency.Length > 0)
            {
                res += FundCurrency.ToString();
                res += "   ";
            }
            if (AmountTransaction != null)
            {
                res += AmountTransaction.ToString();
                res += "   ";
            }
            if (PayPeriod != null && PayPeriod.Length > 0)
            {
                res += PayPeriod.ToString();
                res += "   ";
            }
            if (DateFirstExecution != null)
            {
                res += DateFirstExecution.ToString();
                res += "   ";
            }
            if (DateLastExecution != null)
            {
                res += DateLastExecution.ToString();
                res += "   ";
            }
            if (DateRestingFrom != null)
            {
                res += DateRestingFrom.ToString();
                res += "   ";
            }
            if (DateRestingUntil != null)
            {
                res += DateRestingUntil.ToString();
                res += "   ";
            }
            if (DateNextDynamization != null)
            {
                res += DateNextDynamization.ToString();
                res += "   ";
            }
            if (DynamizationContribution != null && DynamizationContribution.Length > 0)
            {
                res += DynamizationContribution.ToString();
                res += "   ";
            }
            if (AccountConnectionInternational != null)
            {
                res += AccountConnectionInternational.ToString();
                res += "   ";
            }
            if (AccountOwner != null && AccountOwner.Length > 0)
            {
                res += AccountOwner.ToString();
                res += "   ";
            }
            if (InstituteName != null && InstituteName.Length > 0)
            {
                res += InstituteName.ToString();
                res += "   ";
            }
            if (ContractCoded != null && ContractCoded.Length > 0)
            {
                res += ContractCoded.ToString();
                res += "   ";
            }
            if (ContractShortDescription != null && ContractShortDescription.Length > 0)
            {
                res += ContractShortDescription.ToString();
                res += "   ";
            }
            if (ContractSubType != null && ContractSubType.Length > 0)
            {
                res += ContractSubType.ToString();
                res += "   ";
            }
            // Each included part brings its own trailing separator, so the text always ends in
            // three spaces.
            return res;
        }
    }
}
