/*
 * A JSON data object that adds a list of SepaTransferDto entries to CollectiveSepaBaseDto.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
    public class CollectiveSepaTransferDto : CollectiveSepaBaseDto
    {
        public CollectiveSepaTransferDto() { ClassName = "CollectiveSepaTransferDto"; }

        /// <summary>
        /// Account is inherited from the base type. SepaTransfers starts empty and is filled
        /// afterwards.
        /// </summary>
        public CollectiveSepaTransferDto(AccountDto account)
        {
            ClassName = "CollectiveSepaTransferDto"; Account = account;
        }

        [JsonProperty(PropertyName = "sepaTransfers")]
        public List<SepaTransferDto> SepaTransfers { get; set; } = new List<SepaTransferDto>();
        /// <summary>
        /// Adds only three spaces to the base text. The individual transfers are not printed.
        /// </summary>
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            return res;
        }
    }
}
