/*
 * Describes one payment signature: a country code, a bank code, login and signer names, a
 * signature type and a time stamp object, each read and written under its JSON name.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class PaymentSignatureDto : DtoBase
    {
        public PaymentSignatureDto() : base()
        {
            ClassName = "PaymentSignatureDto";
        }

        [JsonProperty("countryCode")]
        public long CountryCode { get; set; }

        [JsonProperty("bankCodeNumber")]
        public string BankCodeNumber { get; set; }

        [JsonProperty("loginName")]
        public string LoginName { get; set; }

        [JsonProperty("signerName")]
        public string SignerName { get; set; }

        [JsonProperty("typeOfSignature")]
        public long TypeOfSignature { get; set; }

        [JsonProperty("timeStamp")]
        public DateTimeDto TimeStamp { get; set; }

        /// <summary>
        /// Bank code, login name and signer name are printed when they are not empty, and the time
        /// stamp through its own ToString when it is not null, each followed by three spaces.
        /// CountryCode and TypeOfSignature are numbers and are skipped, so two signatures that
        /// differ only there print the same.
        /// </summary>
        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (BankCodeNumber != null && BankCodeNumber.Length > 0)
            {
                s += BankCodeNumber.ToString();
                s += "   ";
            }
            if (LoginName != null && LoginName.Length > 0)
            {
                s += LoginName.ToString();
                s += "   ";
            }
            if (SignerName != null && SignerName.Length > 0)
            {
                s += SignerName.ToString();
                s += "   ";
            }
            if (TimeStamp != null)
            {
                s += TimeStamp.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
