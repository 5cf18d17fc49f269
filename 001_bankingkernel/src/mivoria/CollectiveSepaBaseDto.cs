using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// bank account information for SEPA direct debits and SEPA direct transfers with collective booking
    /// </summary>
    public class CollectiveSepaBaseDto : DtoBase
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public CollectiveSepaBaseDto()
        {
            ClassName = "CollectiveSepaBaseDto";
        }

        /// <summary>
        /// constructor for account
        /// </summary>
        public CollectiveSepaBaseDto(AccountDto account)
        {
            // This constructor does not call the parameterless one, so it sets ClassName itself.
            ClassName = "CollectiveSepaBaseDto";
            Account = account;
        }

        /// <summary>
        /// 2.2.8.183 sepaSegmentId SEPA-Segmentkennung
        /// </summary>
        [JsonProperty(PropertyName="sepaSegmentId")]
        public long SepaSegmentId { get; set; }

        /// <summary>
        /// 2.2.7.1 AccountDto account
        /// </summary>
        [JsonProperty(PropertyName="account")]
        public AccountDto Account { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // SepaSegmentId is a long and never appears here. Only a non-null Account is appended.
            string retval = "";
            retval += base.ToString() + "   ";
            if (Account != null)
            {
                retval += Account.ToString() + "   ";
            }
            return retval;
        }
    }
}
