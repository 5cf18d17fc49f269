/*
 * Carries a list of TAN media entries and a usage-options string, both mapped to JSON; the list
 * starts empty rather than null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class TanMediaInventoryDto : DtoBase
    {

        /// <summary>List of security medium access rights</summary>
        [JsonProperty("tanMediaList")]
        public List<TanMediaInventoryEntryDto> TanMediaList { get; set; } = new List<TanMediaInventoryEntryDto>();


        /// <summary>Standard constructor</summary> 
		public TanMediaInventoryDto () : base()
        {
            // The list initializer has already run, before the base constructor, so TanMediaList
            // is non-null by this point.
            ClassName = "TanMediaInventoryDto";
        }
	    


        /// <summary>Options for medium use</summary>
        [JsonProperty("usageOptions")]
        public string UsageOptions  { get; set; }



        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            string retVal = base.ToString();
            retVal += "   ";

            // Only UsageOptions is summarised; the entries in TanMediaList, however many, never
            // appear in the text.
            if(UsageOptions != null && UsageOptions.Length > 0)
            {
                retVal += UsageOptions.ToString();
                retVal += "   ";
            }

            return retVal;
        }
        

	}
}
