/*
 * Holds a collective foreign transfer as one object: a list of individual foreign transfers, plus
 * the account, dates, numeric codes and remitter address that they share. Newtonsoft.Json reads
 * and writes each property under the camelCase key in its attribute. The overridden ToString
 * builds its text from the base text and whichever reference-typed members are set.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Die Sammel-Auslandsüberweisung</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class CollectiveForeignTransferDto : DtoBase
    {
        public CollectiveForeignTransferDto()
        {
            ClassName = "CollectiveForeignTransferDto";
        }
        /**
         * <summary>Constructor for requested variables</summary>
         */
        public CollectiveForeignTransferDto(AccountDto account)
        {
            // This constructor does not chain to the parameterless one, so it sets ClassName
            // itself; any added constructor has to do the same.
            ClassName = "CollectiveForeignTransferDto";
            Account = account;
        }
        /// <summary>
        /// The list starts empty rather than null, so transfers can be added right after
        /// construction. ToString never prints it.
        /// </summary>
        [JsonProperty("foreignTransfers")] public List<ForeignTransferDto> ForeignTransfers { get; set; } = new List<ForeignTransferDto>();
        [JsonProperty("account")] public AccountDto Account { get; set; }
        [JsonProperty("creationDate")] public DateTimeDto CreationDate { get; set; }
        [JsonProperty("executionDate")] public DateTimeDto ExecutionDate { get; set; }
        /// <summary>
        /// These Int64 and bool members stay 0 and false when their key is missing from the JSON,
        /// so an absent value looks like a real zero. ToString skips them.
        /// </summary>
        [JsonProperty("currentDayNumber")] public Int64 CurrentDayNumber { get; set; }
        [JsonProperty("numberOfFederalState")] public Int64 NumberOfFederalState { get; set; }
        [JsonProperty("companyNumber")] public Int64 CompanyNumber { get; set; }
        [JsonProperty("forwardingToRegistrationOffice")] public bool ForwardingToRegistrationOffice { get; set; }
        [JsonProperty("remitterAddress")] public AddressDto RemitterAddress { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            // Each set member adds its text and three spaces. With only Account and
            // RemitterAddress set, the result is the base text, three spaces, the account text,
            // three spaces, the address text and three spaces.
            if (Account != null) { r += Account.ToString(); r += "   "; }
            if (CreationDate != null) { r += CreationDate.ToString(); r += "   "; }
            if (ExecutionDate != null) { r += ExecutionDate.ToString(); r += "   "; }
            if (RemitterAddress != null) { r += RemitterAddress.ToString(); r += "   "; }
            return r;
        }

    }
}
