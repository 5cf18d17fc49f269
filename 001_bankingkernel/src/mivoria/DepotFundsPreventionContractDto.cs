/*
 * Holds one prevention-plan contract from a depot together with its fund sub-accounts, each
 * property mapped by Json.NET to the camelCase key in its attribute. ToString starts from the base
 * text and appends each non-empty string field in declaration order, each followed by three
 * spaces. The sub-account list is not part of that text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class DepotFundsPreventionContractDto : DtoBase
    {
        /// <summary>
        /// The list starts empty, so callers can add entries at once, and a JSON document without
        /// "fundsSubAccounts" leaves it empty instead of null.
        /// </summary>
        [JsonProperty("fundsSubAccounts")]
        public List<DepotFundsSubAccountDto> FundsSubAccounts { get; set; } = new List<DepotFundsSubAccountDto>();
        public DepotFundsPreventionContractDto()
        {
            // The base constructor runs before this body, so this assignment replaces any class
            // name set there.
            ClassName = "DepotFundsPreventionContractDto";
        }
        [JsonProperty("preventionPlanAccount")]
        public string PreventionPlanAccount { get; set; }
        [JsonProperty("preventionPlanIsin")]
        public string PreventionPlanIsin { get; set; }
        [JsonProperty("preventionPlanProductNumber")]
        public string PreventionPlanProductNumber { get; set; }
        [JsonProperty("preventionPlanSubAccAttribute")]
        public string PreventionPlanSubAccAttribute { get; set; }
        [JsonProperty("preventionPlanName")]
        public string PreventionPlanName { get; set; }
        [JsonProperty("totalInventoryContract")]
        public string TotalInventoryContract { get; set; }
        [JsonProperty("guaranteedContract")]
        public string GuaranteedContract { get; set; }

        /// <summary>
        /// Example: base text "B", PreventionPlanAccount "123", every other field null or empty,
        /// gives "B   123   ". Empty strings are skipped just like null ones, so they add no
        /// separator.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (PreventionPlanAccount != null && PreventionPlanAccount.Length > 0)
            {
                result += PreventionPlanAccount.ToString();
                result += "   ";
            }
            if (PreventionPlanIsin != null && PreventionPlanIsin.Length > 0)
            {
                result += PreventionPlanIsin.ToString();
                result += "   ";
            }
            if (PreventionPlanProductNumber != null && PreventionPlanProductNumber.Length > 0)
            {
                result += PreventionPlanProductNumber.ToString();
                result += "   ";
            }
            if (PreventionPlanSubAccAttribute != null && PreventionPlanSubAccAttribute.Length > 0)
            {
                result += PreventionPlanSubAccAttribute.ToString();
                result += "   ";
            }
            if (PreventionPlanName != null && PreventionPlanName.Length > 0)
            {
                result += PreventionPlanName.ToString();
                result += "   ";
            }
            if (TotalInventoryContract != null && TotalInventoryContract.Length > 0)
            {
                result += TotalInventoryContract.ToString();
                result += "   ";
            }
            if (GuaranteedContract != null && GuaranteedContract.Length > 0)
            {
                result += GuaranteedContract.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
