/*
 * Describes one account entry as a JSON-mapped SegmentBase object. It holds identifiers such as
 * account or depot number, bank code, IBAN and customer number, along with owners, currency,
 * product description, limit data and a list of AllowedTransDto entries. Newtonsoft.Json maps
 * every property through its JsonProperty key. ToString appends the base text, then each non-empty
 * string and the limit amount in declaration order, three spaces after each. The
 * allowed-transaction list and the three long members are never printed.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
    public class UpdDto : SegmentBase
    {
        /// <summary>
        /// Stamps ClassName with the literal type name; the list starts empty and everything else
        /// keeps its default.
        /// </summary>
        public UpdDto()
        {
            ClassName = "UpdDto";
        }

        /// <summary>
        /// Initialized empty, so entries can be added without a null check, though a JSON null for
        /// this key can still set it to null. ToString does not list its items.
        /// </summary>
        [JsonProperty("allowedTransactions")]
        public List<AllowedTransDto> AllowedTransactions { get; set; } = new List<AllowedTransDto>();

        [JsonProperty("accountDepotNumber")]
        public string AccountDepotNumber { get; set; }

        [JsonProperty("subAccAttribute")]
        public string SubAccAttribute { get; set; }

        /// <summary>
        /// CountryCode, AccountKind and AccountLimitDays are longs that are 0 when their keys are
        /// absent, and ToString leaves all three out.
        /// </summary>
        [JsonProperty("countryCode")]
        public long CountryCode { get; set; }

        [JsonProperty("bankCodeNumber")]
        public string BankCodeNumber { get; set; }

        [JsonProperty("iban")]
        public string Iban { get; set; }

        [JsonProperty("customerNumber")]
        public string CustomerNumber { get; set; }

        /// <summary>
        /// A long here, while SepaReferenceAccountDto.AccountKind is a string, so values cannot be
        /// copied between them without conversion.
        /// </summary>
        [JsonProperty("accountKind")]
        public long AccountKind { get; set; }

        [JsonProperty("accountCurrency")]
        public string AccountCurrency { get; set; }

        [JsonProperty("owner1")]
        public string Owner1 { get; set; }

        [JsonProperty("owner2")]
        public string Owner2 { get; set; }

        [JsonProperty("accountProductDescription")]
        public string AccountProductDescription { get; set; }

        /// <summary>
        /// LimitKind and LimitAmount are printed as separate pieces, while the related
        /// AccountLimitDays is not printed at all.
        /// </summary>
        [JsonProperty("limitKind")]
        public string LimitKind { get; set; }

        [JsonProperty("limitAmount")]
        public AmountDto LimitAmount { get; set; }

        [JsonProperty("accountLimitDays")]
        public long AccountLimitDays { get; set; }

        [JsonProperty("accountExtension")]
        public string AccountExtension { get; set; }

        /// <summary>
        /// Example: AccountDepotNumber "123", Iban "" and AccountCurrency "EUR", with nothing else
        /// set, give the base text followed by "   123   EUR   ". The empty IBAN leaves no gap
        /// marker.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (AccountDepotNumber != null && AccountDepotNumber.Length > 0)
            {
                result += AccountDepotNumber;
                result += "   ";
            }

            if (SubAccAttribute != null && SubAccAttribute.Length > 0)
            {
                result += SubAccAttribute;
                result += "   ";
            }

            if (BankCodeNumber != null && BankCodeNumber.Length > 0)
            {
                result += BankCodeNumber;
                result += "   ";
            }

            if (Iban != null && Iban.Length > 0)
            {
                result += Iban;
                result += "   ";
            }

            if (CustomerNumber != null && CustomerNumber.Length > 0)
            {
                result += CustomerNumber;
                result += "   ";
            }

            if (AccountCurrency != null && AccountCurrency.Length > 0)
            {
                result += AccountCurrency;
                result += "   ";
            }

            if (Owner1 != null && Owner1.Length > 0)
            {
                result += Owner1;
                result += "   ";
            }

            if (Owner2 != null && Owner2.Length > 0)
            {
                result += Owner2;
                result += "   ";
            }

            if (AccountProductDescription != null && AccountProductDescription.Length > 0)
            {
                result += AccountProductDescription;
                result += "   ";
            }

            if (LimitKind != null && LimitKind.Length > 0)
            {
                result += LimitKind;
                result += "   ";
            }

            // LimitAmount is the only nested object printed, through its own ToString and only
            // when non-null.
            if (LimitAmount != null)
            {
                result += LimitAmount.ToString();
                result += "   ";
            }

            if (AccountExtension != null && AccountExtension.Length > 0)
            {
                result += AccountExtension;
                result += "   ";
            }
            return result;
        }
    }
}
