using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'DepotSubEntryDto'
     * It contains explanations for every property of the DTO
     */
    public class DepotSubEntryDto : DtoBase
    {
        //Alphanumeric, length: 1-20[]
        [JsonProperty("securityDesignations")]
        public List<string> SecurityDesignations { get; set; } = new List<string>();

        public DepotSubEntryDto()
        {
            ClassName = "DepotSubEntryDto";
        }

        //Numeric, validvalue: 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 99 or null, nullable: true
        //Securities Reference Type
        [JsonProperty("securityReferenceKind", NullValueHandling = NullValueHandling.Ignore)]
        public long SecurityReferenceKind { get; set; }

        //Alphanumeric, length: 1-32, nullable: false
        //Securities Code
        [JsonProperty("securityCode")]
        public string SecurityCode { get; set; }

        //Alphanumeric, length: 1-35, nullable: true
        //Securities Designation
        [JsonProperty("securityDescription")]
        public string SecurityDescription { get; set; }

        //Alphanumeric, length: 1-2, nullable: false
        //Amount indicator
        [JsonProperty("saldoQualifier")]
        public string SaldoQualifier { get; set; }

        //Numeric + currency, length: 1-15, nullable: false
        //Total holding
        [JsonProperty("saldoAmount")]
        public AmountDto SaldoAmount { get; set; }

        //Alphanumeric, length: 1-2, nullable: true
        //Country of deposit
        [JsonProperty("countryOfDeposit")]
        public string CountryOfDeposit { get; set; }

        //Boolean
        //Blocked
        [JsonProperty("locked")]
        public bool Locked { get; set; }

        //Numeric + transaction currency, length: 0-15, nullable: false
        //Securities price
        [JsonProperty("securityPriceAmount")]
        public AmountDto SecurityPriceAmount { get; set; }

        //Day, Month, Year
        //Alphanumeric, length: 1-15, nullable: false
        //Price date
        [JsonProperty("courseDate")]
        public DateTimeDto CourseDate { get; set; }

        //Numeric + currency, length: 1-13, nullable: false
        //Depot value
        [JsonProperty("depotValueAmount")]
        public AmountDto DepotValueAmount { get; set; }

        //Dto, nullable: true
        //Additional details of depot item
        [JsonProperty("additionalDetails")]
        public DepotSubEntryDetailsDto AdditionalDetails { get; set; }


        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (SecurityCode != null && SecurityCode.Length > 0)
            {
                result += ((object)SecurityCode).ToString();
                result += "   ";
            }
            if (SecurityDescription != null && SecurityDescription.Length > 0)
            {
                result += ((object)SecurityDescription).ToString();
                result += "   ";
            }
            if (SaldoQualifier != null && SaldoQualifier.Length > 0)
            {
                result += ((object)SaldoQualifier).ToString();
                result += "   ";
            }
            if (SaldoAmount != null)
            {
                result += SaldoAmount.ToString();
                result += "   ";
            }
            if (CountryOfDeposit != null && CountryOfDeposit.Length > 0)
            {
                result += ((object)CountryOfDeposit).ToString();
                result += "   ";
            }
            if (SecurityPriceAmount != null)
            {
                result += SecurityPriceAmount.ToString();
                result += "   ";
            }
            if (CourseDate != null)
            {
                result += CourseDate.ToString();
                result += "   ";
            }
            if (DepotValueAmount != null)
            {
                result += DepotValueAmount.ToString();
                result += "   ";
            }
            if (AdditionalDetails != null)
            {
                result += AdditionalDetails.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
