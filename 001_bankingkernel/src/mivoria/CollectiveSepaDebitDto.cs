using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class CollectiveSepaDebitDto : CollectiveSepaBaseDto
    {

        /// <summary>List of the collective SEPA transfers</summary>
        [JsonProperty("sepaTransfers")]
        public List<SepaDebitDto> SepaTransfers { get; set; } = new List<SepaDebitDto>();


        /// <summary>Standard constructor</summary> 
		public CollectiveSepaDebitDto () : base()
        {
            ClassName = "CollectiveSepaDebitDto";
        }
	    

        /// <summary>
        /// Constructor setting all properties
        /// </summary>
		public CollectiveSepaDebitDto (AccountDto account) : base()
        {
            ClassName = "CollectiveSepaDebitDto";
            // Only Account is set here. SepaTransfers stays the empty list from its initialiser.
            Account = account;
        }

        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            // The transfer list is not rendered. The output is always the base text plus three
            // spaces.
            string retVal = base.ToString();
            retVal += "   ";

            return retVal;
        }
        

	}
}
