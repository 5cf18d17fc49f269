/*
 * Request task for exemption data, narrowed by validity years, country, bank code, account or
 * depot number, institute code and an all-institutes flag. ToString appends only the non-empty
 * bank code and account-depot number.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskExemptionData : TaskKernel
    {
        /// <summary>
        /// Empty by default; a request built in code has no years until the caller adds some.
        /// </summary>
        [JsonProperty("yearsOfValidity")]
        public List<long> YearsOfValidity { get; set; } = new List<long>();
        public TaskExemptionData()
        {
            ClassName = "TaskExemptionData";
        }
        /// <summary>
        /// Sets only the inherited Access. Every filter keeps its default (zero, false, null or an
        /// empty list) until it is assigned.
        /// </summary>
        public TaskExemptionData(AccessDto access)
        {
            ClassName = "TaskExemptionData";
            Access = access;
        }
        [JsonProperty("countryCode")]
        public long CountryCode { get; set; }
        [JsonProperty("bankCodeNumber")]
        public string BankCodeNumber { get; set; }
        [JsonProperty("accountDepotNumber")]
        public string AccountDepotNumber { get; set; }
        [JsonProperty("instituteCode")]
        public long InstituteCode { get; set; }
        [JsonProperty("allInstitutes")]
        public bool AllInstitutes { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (BankCodeNumber != null && BankCodeNumber.Length > 0)
            {
                result += BankCodeNumber.ToString();
                result += "   ";
            }
            if (AccountDepotNumber != null && AccountDepotNumber.Length > 0)
            {
                result += AccountDepotNumber.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
