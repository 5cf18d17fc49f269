using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// DTO with commen fields for SEPA tasks (not collective tasks)
    /// </summary>
    public class SepaBaseDto : DtoBase
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public SepaBaseDto()
        {
            // ClassName holds this type's name as a literal string, so renaming the class does not
            // change it.
            ClassName = "SepaBaseDto";
        }

        /// <summary>
        /// constructor, for remitter account
        /// </summary>
        public SepaBaseDto(AccountDto remitterAccount)
        {
            // This constructor does not chain to the parameterless one, so ClassName is set here
            // as well. All other fields keep their defaults; SepaSegmentId, for instance, stays 0.
            ClassName = "SepaBaseDto";
            RemitterAccount = remitterAccount;
        }

        /// <summary>
        /// TanLibrary.SepaSegmentId sepaSegmentId
        /// </summary>
        [JsonProperty(PropertyName="sepaSegmentId")]
        public long SepaSegmentId { get; set; }

        /// <summary>
        /// banking account
        /// </summary>
        [JsonProperty(PropertyName="remitterAccount")]
        public AccountDto RemitterAccount { get; set; }

        /// <summary>
        /// authorization level for online banking
        /// </summary>
        [JsonProperty(PropertyName="alternativeAuthority")]
        public string AlternativeAuthority { get; set; }

        /// <summary>
        /// creditor name
        /// </summary>
        [JsonProperty(PropertyName="receiverName1")]
        public string ReceiverName1 { get; set; }

        /// <summary>
        /// creditor name is multiple lines wide; 2nd line
        /// </summary>
        [JsonProperty(PropertyName="receiverName2")]
        public string ReceiverName2 { get; set; }

        /// <summary>
        /// creditor IBAN
        /// </summary>
        [JsonProperty(PropertyName="receiverIban")]
        public string ReceiverIban { get; set; }

        /// <summary>
        /// creditor BIC
        /// </summary>
        [JsonProperty(PropertyName="receiverBic")]
        public string ReceiverBic { get; set; }

        /// <summary>
        /// payout amount in local currency, more information under -> amount.htm
        /// </summary>
        [JsonProperty(PropertyName="amount")]
        public AmountDto Amount { get; set; }

        /// <summary>
        /// payout purpose, Multiple lines: first line
        /// </summary>
        [JsonProperty(PropertyName="purposeLine1")]
        public string PurposeLine1 { get; set; }

        /// <summary>
        /// payout purpose, Multiple lines: second line
        /// </summary>
        [JsonProperty(PropertyName="purposeLine2")]
        public string PurposeLine2 { get; set; }

        /// <summary>
        /// payout purpose, Multiple lines: third line
        /// </summary>
        [JsonProperty(PropertyName="purposeLine3")]
        public string PurposeLine3 { get; set; }

        /// <summary>
        /// payout purpose, Multiple lines: fourth line
        /// </summary>
        [JsonProperty(PropertyName="purposeLine4")]
        public string PurposeLine4 { get; set; }

        /// <summary>
        /// end to end identifier
        /// </summary>
        [JsonProperty(PropertyName="endToEndId")]
        public string EndToEndId { get; set; }

        /// <summary>
        /// Transfer identification
        /// </summary>
        [JsonProperty(PropertyName="messageId")]
        public string MessageId { get; set; }

        /// <summary>
        /// purpose type, values from Base.UmwsZweckcode
        /// </summary>
        [JsonProperty(PropertyName="purposeCode")]
        public string PurposeCode { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // Fields are appended in declaration order, except SepaSegmentId, which is a long and
            // never printed. Null or empty strings and a null account or amount are skipped, each
            // kept part followed by three spaces.
            string retval = "";
            retval += base.ToString() + "   ";
            if (RemitterAccount != null)
            {
                retval += RemitterAccount.ToString() + "   ";
            }
            if (AlternativeAuthority != null && AlternativeAuthority.Length > 0)
            {
                retval += AlternativeAuthority + "   ";
            }
            if (ReceiverName1 != null && ReceiverName1.Length > 0)
            {
                retval += ReceiverName1 + "   ";
            }
            if (ReceiverName2 != null && ReceiverName2.Length > 0)
            {
                retval += ReceiverName2 + "   ";
            }
            // IBAN and BIC are appended whole, exactly as held in the fields.
            if (ReceiverIban != null && ReceiverIban.Length > 0)
            {
                retval += ReceiverIban + "   ";
            }
            if (ReceiverBic != null && ReceiverBic.Length > 0)
            {
                retval += ReceiverBic + "   ";
            }
            if (Amount != null)
            {
                retval += Amount.ToString() + "   ";
            }
            if (PurposeLine1 != null && PurposeLine1.Length > 0)
            {
                retval += PurposeLine1 + "   ";
            }
            if (PurposeLine2 != null && PurposeLine2.Length > 0)
            {
                retval += PurposeLine2 + "   ";
            }
            if (PurposeLine3 != null && PurposeLine3.Length > 0)
            {
                retval += PurposeLine3 + "   ";
            }
            if (PurposeLine4 != null && PurposeLine4.Length > 0)
            {
                retval += PurposeLine4 + "   ";
            }
            if (EndToEndId != null && EndToEndId.Length > 0)
            {
                retval += EndToEndId + "   ";
            }
            if (MessageId != null && MessageId.Length > 0)
            {
                retval += MessageId + "   ";
            }
            // PurposeCode is appended last. It follows EndToEndId and MessageId only when those
            // are non-empty.
            if (PurposeCode != null && PurposeCode.Length > 0)
            {
                retval += PurposeCode + "   ";
            }
            return retval;
        }
    }
}
