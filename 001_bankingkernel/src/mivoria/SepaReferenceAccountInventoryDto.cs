/*
 * Groups a list of SEPA reference accounts with one optional international account connection,
 * mapped to JSON by Newtonsoft.Json. The list starts empty and is not printed. ToString appends
 * only the AccountDto, through its own ToString, and only when it is non-null.
 */
using System.Collections.Generic;

namespace mivoria
{
    public class SepaReferenceAccountInventoryDto : DtoBase
    {
        public SepaReferenceAccountInventoryDto()
        {
            ClassName = "SepaReferenceAccountInventoryDto";
        }

        [Newtonsoft.Json.JsonProperty("sepaReferenceAccounts")]
        public List<SepaReferenceAccountDto> SepaReferenceAccounts { get; set; } = new List<SepaReferenceAccountDto>();

        [Newtonsoft.Json.JsonProperty("accountConnectionInternational")]
        public AccountDto AccountConnectionInternational { get; set; }

        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            if (AccountConnectionInternational != null)
            {
                outtext += AccountConnectionInternational;
                outtext += "   ";
            }
            return outtext;
        }
    }
}
