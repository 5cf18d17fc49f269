using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// account authorized person item
    /// </summary>
    public class AccountInformationAuthorisedPersonDto : DtoBase
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public AccountInformationAuthorisedPersonDto()
        {
            // ClassName holds this type's name as a literal string, so renaming the class does not
            // change it.
            ClassName = "AccountInformationAuthorisedPersonDto";
        }

        /// <summary>
        /// name1
        /// </summary>
        [JsonProperty(PropertyName="name1")]
        public string Name1 { get; set; }

        /// <summary>
        /// name2
        /// </summary>
        [JsonProperty(PropertyName="name2")]
        public string Name2 { get; set; }

        /// <summary>
        /// account authorized person
        /// </summary>
        [JsonProperty(PropertyName="authorisedPerson")]
        public long AuthorisedPerson { get; set; }

        /// <summary>
        /// order authorization for dispositions
        /// </summary>
        [JsonProperty(PropertyName="disposalAuthority")]
        public long DisposalAuthority { get; set; }

        /// <summary>
        /// disposable amount
        /// </summary>
        [JsonProperty(PropertyName="disposableAmount")]
        public AmountDto DisposableAmount { get; set; }

        /// <summary>
        /// risk category of the user
        /// </summary>
        [JsonProperty(PropertyName="riskCategoryOfUser")]
        public string RiskCategoryOfUser { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // Only non-empty strings and a non-null amount are appended, each followed by three
            // spaces. AuthorisedPerson and DisposalAuthority are longs and never appear. Example:
            // Name1 "A" and Name2 null give the base text + "   A   ".
            string retval = "";
            retval += base.ToString() + "   ";
            if (Name1 != null && Name1.Length > 0)
            {
                retval += Name1 + "   ";
            }
            if (Name2 != null && Name2.Length > 0)
            {
                retval += Name2 + "   ";
            }
            if (DisposableAmount != null)
            {
                retval += DisposableAmount.ToString() + "   ";
            }
            if (RiskCategoryOfUser != null && RiskCategoryOfUser.Length > 0)
            {
                retval += RiskCategoryOfUser + "   ";
            }
            return retval;
        }
    }
}
