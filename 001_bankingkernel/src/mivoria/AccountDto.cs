/*
 * Holds one account's identifying data (account and owner names, depot and bank code numbers,
 * IBAN, BIC, sub-account attribute, country code and currency) as a DTO built on DtoBase.
 * Newtonsoft.Json binds each property to the camelCase key in its attribute. Renaming a C#
 * property therefore leaves the JSON unchanged, but editing an attribute string changes the wire
 * name. ToString builds a space-separated summary from the base text plus the non-empty string
 * fields.
 */
using System;

namespace mivoria
{
    public class AccountDto : DtoBase
    {
        public AccountDto()
        {
            ClassName = "AccountDto";
        }

        /// <summary>
        /// Sets every property except Currency, which stays null until it is assigned separately.
        /// All the leading arguments are plain strings, so swapping two of them, such as iban and
        /// bic, still compiles.
        /// </summary>
        public AccountDto(String accountName, String ownerName, String accountDepotNumber, String bankCodeNumber, String iban, String bic, String subAccAttribute, long countryCode)
        {
            ClassName = "AccountDto";
            AccountName = accountName;
            OwnerName = ownerName;
            AccountDepotNumber = accountDepotNumber;
            BankCodeNumber = bankCodeNumber;
            Iban = iban;
            Bic = bic;
            SubAccAttribute = subAccAttribute;
            CountryCode = countryCode;
        }

        [Newtonsoft.Json.JsonProperty("accountName")]
        public String AccountName { get; set; }

        [Newtonsoft.Json.JsonProperty("ownerName")]
        public String OwnerName { get; set; }

        [Newtonsoft.Json.JsonProperty("accountDepotNumber")]
        public String AccountDepotNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("subAccAttribute")]
        public String SubAccAttribute { get; set; }

        /// <summary>
        /// Numeric, so a key missing from the JSON reads as 0, the same as an explicit zero.
        /// ToString never prints it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("countryCode")]
        public long CountryCode { get; set; }

        [Newtonsoft.Json.JsonProperty("bankCodeNumber")]
        public String BankCodeNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("iban")]
        public String Iban { get; set; }

        [Newtonsoft.Json.JsonProperty("bic")]
        public String Bic { get; set; }

        [Newtonsoft.Json.JsonProperty("currency")]
        public String Currency { get; set; }

        /// <summary>
        /// Starts from base.ToString() and three spaces, then appends each string field that is
        /// neither null nor empty, each followed by three spaces. CountryCode is left out. With
        /// AccountName "Main" and Currency "EUR" set and the rest null, the result is base + "
        /// Main   EUR   ". Values carry no labels, so a missing field just shifts the later ones
        /// left.
        /// </summary>
        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            if (AccountName != null && AccountName.Length > 0)
            {
                outtext += AccountName;
                outtext += "   ";
            }
            if (OwnerName != null && OwnerName.Length > 0)
            {
                outtext += OwnerName;
                outtext += "   ";
            }
            if (AccountDepotNumber != null && AccountDepotNumber.Length > 0)
            {
                outtext += AccountDepotNumber;
                outtext += "   ";
            }
            if (SubAccAttribute != null && SubAccAttribute.Length > 0)
            {
                outtext += SubAccAttribute;
                outtext += "   ";
            }
            if (BankCodeNumber != null && BankCodeNumber.Length > 0)
            {
                outtext += BankCodeNumber;
                outtext += "   ";
            }
            if (Iban != null && Iban.Length > 0)
            {
                outtext += Iban;
                outtext += "   ";
            }
            if (Bic != null && Bic.Length > 0)
            {
                outtext += Bic;
                outtext += "   ";
            }
            if (Currency != null && Currency.Length > 0)
            {
                outtext += Currency;
                outtext += "   ";
            }
            return outtext;
        }
    }
}
