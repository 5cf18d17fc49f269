using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'PublicKeyDto'
     * It contains explanations for every property of the DTO
     */
    public class PublicKeyDto : DtoBase
    {
        /// <summary>
        /// ClassName carries the exact type name; keep it in step if the class is renamed.
        /// </summary>
        public PublicKeyDto()
        {
            ClassName = "PublicKeyDto";
        }

        //AUT, ENC or SIG
        //Alphanumeric, length: 1-3, nullable: false
        //UsageForPublicKey
        [JsonProperty("usageForPublicKey")]
        public string UsageForPublicKey { get; set; }

        //A005, A006, or A008
        //Alphanumeric, length: 1-4, nullable: false
        //OperationsModeCoded
        [JsonProperty("operationsModeCoded")]
        public string OperationsModeCoded { get; set; }

        //I, T, or E
        //Alphanumeric, length: 1, nullable: false
        //ProcedureOfUser
        [JsonProperty("procedureOfUser")]
        public string ProcedureOfUser { get; set; }

        //Alphanumeric, nullable: false
        //IdentifierForModulus
        [JsonProperty("identifierForModulus")]
        public string IdentifierForModulus { get; set; }

        //Alphanumeric, nullable: false
        //IdentifierForExponent
        [JsonProperty("identifierForExponent")]
        public string IdentifierForExponent { get; set; }

        //Binary Data, nullable: false
        //ValueForModulus
        [JsonProperty("valueForModulus")]
        public BinaryDataDto ValueForModulus { get; set; }

        //Binary Data, nullable: false
        //ValueForExponent
        [JsonProperty("valueForExponent")]
        public BinaryDataDto ValueForExponent { get; set; }



        /// <summary>
        /// All seven properties are written in declaration order, each followed by three spaces.
        /// Empty strings and null binary values are skipped, so a missing usage code shifts the
        /// rest forward.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (UsageForPublicKey != null && UsageForPublicKey.Length > 0)
            {
                result += ((object)UsageForPublicKey).ToString();
                result += "   ";
            }
            if (OperationsModeCoded != null && OperationsModeCoded.Length > 0)
            {
                result += ((object)OperationsModeCoded).ToString();
                result += "   ";
            }
            if (ProcedureOfUser != null && ProcedureOfUser.Length > 0)
            {
                result += ((object)ProcedureOfUser).ToString();
                result += "   ";
            }
            if (IdentifierForModulus != null && IdentifierForModulus.Length > 0)
            {
                result += ((object)IdentifierForModulus).ToString();
                result += "   ";
            }
            if (IdentifierForExponent != null && IdentifierForExponent.Length > 0)
            {
                result += ((object)IdentifierForExponent).ToString();
                result += "   ";
            }
            // The modulus and exponent values use BinaryDataDto's own ToString and come after all
            // text fields.
            if (ValueForModulus != null)
            {
                result += ValueForModulus.ToString();
                result += "   ";
            }
            if (ValueForExponent != null)
            {
                result += ValueForExponent.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
