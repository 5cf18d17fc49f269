/*
 * Describes the login data for an EBICS bank connection as an AccessDto subtype serialized with
 * Newtonsoft.Json. The long constructor fills every field except BankUrl and HostId, which must be
 * set separately. OwnerId and TargetId are read-only views of LoginName and CustomerNumber and are
 * kept out of the JSON. ToString appends the non-empty string fields after the base text, each
 * followed by three spaces.
 */
using Newtonsoft.Json;
using System;

namespace mivoria
{
    public class EbicsAccessDto : AccessDto
    {
        public EbicsAccessDto() { ClassName = "EbicsAccessDto"; }

        /// <summary>
        /// Arguments are assigned in declaration order. Swapping two of the seven Int64 arguments
        /// still compiles, so callers must keep the order exactly.
        /// </summary>
        public EbicsAccessDto(string bankCodeNumber, string bic, string loginName, string customerNumber, Int64 securityMedia, Int64 securityMode, Int64 pinTanMode, Int64 version, Int64 rzId, Int64 countryCode, Int64 commService)
        {
            ClassName = "EbicsAccessDto";
            BankCodeNumber = bankCodeNumber;
            Bic = bic;
            LoginName = loginName;
            CustomerNumber = customerNumber;
            SecurityMedia = securityMedia;
            SecurityMode = securityMode;
            PinTanMode = pinTanMode;
            Version = version;
            RzId = rzId;
            CountryCode = countryCode;
            CommService = commService;
        }

        [JsonProperty(PropertyName = "bankCodeNumber")]
        public string BankCodeNumber { get; set; }

        [JsonProperty(PropertyName = "bic")]
        public string Bic { get; set; }

        [JsonProperty(PropertyName = "loginName")]
        public string LoginName { get; set; }

        [JsonProperty(PropertyName = "customerNumber")]
        public string CustomerNumber { get; set; }

        /// <summary>
        /// The Int64 settings default to 0 when they are absent from the JSON, and they are not
        /// part of ToString.
        /// </summary>
        [JsonProperty(PropertyName = "securityMedia")]
        public Int64 SecurityMedia { get; set; }

        [JsonProperty(PropertyName = "securityMode")]
        public Int64 SecurityMode { get; set; }

        [JsonProperty(PropertyName = "pinTanMode")]
        public Int64 PinTanMode { get; set; }

        [JsonProperty(PropertyName = "version")]
        public Int64 Version { get; set; }

        [JsonProperty(PropertyName = "rzId")]
        public Int64 RzId { get; set; }

        [JsonProperty(PropertyName = "countryCode")]
        public Int64 CountryCode { get; set; }

        [JsonProperty(PropertyName = "commService")]
        public Int64 CommService { get; set; }

        [JsonProperty(PropertyName = "bankUrl")]
        public string BankUrl { get; set; }

        [JsonProperty(PropertyName = "hostId")]
        public string HostId { get; set; }

        // Owner of the access: the EBICS user (TeilnehmerId, loginName); target: the EBICS customer (KundenId, customerNumber)
        [JsonIgnore]
        public string OwnerId => LoginName;

        /// <summary>
        /// Computed on each read from CustomerNumber and excluded from JSON by JsonIgnore, so it
        /// always matches the current CustomerNumber.
        /// </summary>
        [JsonIgnore]
        public string TargetId => CustomerNumber;
        /// <summary>
        /// LoginName and CustomerNumber are printed when non-empty. BankUrl and HostId appear only
        /// once they are set to a non-empty value.
        /// </summary>
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            if (BankCodeNumber != null && BankCodeNumber.Length > 0)
            {
                res += BankCodeNumber.ToString();
                res += "   ";
            }
            if (Bic != null && Bic.Length > 0)
            {
                res += Bic.ToString();
                res += "   ";
            }
            if (LoginName != null && LoginName.Length > 0)
            {
                res += LoginName.ToString();
                res += "   ";
            }
            if (CustomerNumber != null && CustomerNumber.Length > 0)
            {
                res += CustomerNumber.ToString();
                res += "   ";
            }
            if (BankUrl != null && BankUrl.Length > 0)
            {
                res += BankUrl.ToString();
                res += "   ";
            }
            if (HostId != null && HostId.Length > 0)
            {
                res += HostId.ToString();
                res += "   ";
            }
            return res;
        }
    }
}
