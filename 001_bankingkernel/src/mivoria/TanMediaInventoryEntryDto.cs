using Newtonsoft.Json;

namespace mivoria
{
    public class TanMediaInventoryEntryDto : DtoBase
    {
        /// <summary>
        /// The literal must match the class name and is not updated by a rename. Unset references
        /// stay null, and CardType and UnusedTanCount stay 0 when missing from the JSON.
        /// </summary>
        public TanMediaInventoryEntryDto()
        {
            this.ClassName = "TanMediaInventoryEntryDto";
        }

        /// <summary>
        /// "ownerAccount"
        /// </summary>
        [JsonProperty("ownerAccount")]
        public AccountDto OwnerAccount { get; set; }

        /// <summary>
        /// "smsBillingAccount"
        /// </summary>
        [JsonProperty("smsBillingAccount")]
        public AccountDto SmsBillingAccount { get; set; }

        /// <summary>
        /// "tanMediaClass"
        /// </summary>
        [JsonProperty("tanMediaClass")]
        public string TanMediaClass { get; set; }

        /// <summary>
        /// "status"
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// "cardNumber"
        /// </summary>
        [JsonProperty("cardNumber")]
        public string CardNumber { get; set; }

        /// <summary>
        /// "cardSequenceNumber"
        /// </summary>
        [JsonProperty("cardSequenceNumber")]
        public string CardSequenceNumber { get; set; }

        /// <summary>
        /// "cardType"
        /// </summary>
        [JsonProperty("cardType")]
        public long CardType { get; set; }

        /// <summary>
        /// "validFrom"
        /// </summary>
        [JsonProperty("validFrom")]
        public DateTimeDto ValidFrom { get; set; }

        /// <summary>
        /// "validTo"
        /// </summary>
        [JsonProperty("validTo")]
        public DateTimeDto ValidTo { get; set; }

        /// <summary>
        /// "tanListNumber"
        /// </summary>
        [JsonProperty("tanListNumber")]
        public string TanListNumber { get; set; }

        /// <summary>
        /// "tanMediaName"
        /// </summary>
        [JsonProperty("tanMediaName")]
        public string TanMediaName { get; set; }

        /// <summary>
        /// "mobilePhoneNumberVeiled"
        /// </summary>
        [JsonProperty("mobilePhoneNumberVeiled")]
        public string MobilePhoneNumberVeiled { get; set; }

        /// <summary>
        /// "mobilePhoneNumberClear"
        /// </summary>
        [JsonProperty("mobilePhoneNumberClear")]
        public string MobilePhoneNumberClear { get; set; }

        /// <summary>
        /// "unusedTanCount"
        /// </summary>
        [JsonProperty("unusedTanCount")]
        public long UnusedTanCount { get; set; }

        /// <summary>
        /// "lastUsed"
        /// </summary>
        [JsonProperty("lastUsed")]
        public DateTimeDto LastUsed { get; set; }

        /// <summary>
        /// "activatedAt"
        /// </summary>
        [JsonProperty("activatedAt")]
        public DateTimeDto ActivatedAt { get; set; }

        /// <summary>
        /// "safetyFunctionCoded"
        /// </summary>
        [JsonProperty("safetyFunctionCoded")]
        public string SafetyFunctionCoded { get; set; }

        /// <summary>
        /// Fields are added in declaration order, each followed by three spaces. Null objects and
        /// null or empty strings are skipped without leaving a gap, so a value's position in the
        /// text does not tell which field it came from. CardType and UnusedTanCount are longs and
        /// never appear. Example: with only Status "A" and TanMediaName "M" set, the result is the
        /// base text, three spaces, "A", three spaces, "M", three spaces. ValidFrom and ValidTo are
        /// appended independently; this class never checks that one precedes the other.
        /// </summary>
        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            if ( null != OwnerAccount ) { s += OwnerAccount.ToString();  s += "   "; }
            if ( null != SmsBillingAccount ) { s += SmsBillingAccount.ToString();  s += "   "; }
            if ( null != TanMediaClass  &&  0 < TanMediaClass.Length ) { s += TanMediaClass.ToString();  s += "   "; }
            if ( null != Status  &&  0 < Status.Length ) { s += Status.ToString();  s += "   "; }
            if ( null != CardNumber  &&  0 < CardNumber.Length ) { s += CardNumber.ToString();  s += "   "; }
            if ( null != CardSequenceNumber  &&  0 < CardSequenceNumber.Length ) { s += CardSequenceNumber.ToString();  s += "   "; }
            if ( null != ValidFrom ) { s += ValidFrom.ToString();  s += "   "; }
            if ( null != ValidTo ) { s += ValidTo.ToString();  s += "   "; }
            if ( null != TanListNumber  &&  0 < TanListNumber.Length ) { s += TanListNumber.ToString();  s += "   "; }
            if ( null != TanMediaName  &&  0 < TanMediaName.Length ) { s += TanMediaName.ToString();  s += "   "; }
            if ( null != MobilePhoneNumberVeiled  &&  0 < MobilePhoneNumberVeiled.Length ) { s += MobilePhoneNumberVeiled.ToString();  s += "   "; }
            if ( null != MobilePhoneNumberClear  &&  0 < MobilePhoneNumberClear.Length ) { s += MobilePhoneNumberClear.ToString();  s += "   "; }
            if ( null != LastUsed ) { s += LastUsed.ToString();  s += "   "; }
            if ( null != ActivatedAt ) { s += ActivatedAt.ToString();  s += "   "; }
            if ( null != SafetyFunctionCoded  &&  0 < SafetyFunctionCoded.Length ) { s += SafetyFunctionCoded.ToString();  s += "   "; }
            return s;
        }
    }
}
