/*
 * Base for parameter segments: holds a maximum assignment count, a minimum signature count and a
 * TAN-required flag, all mapped to JSON, and supplies a summary that subclasses extend.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamBase : SegmentBase
    {
        /// <summary>Standard constructor</summary> 
		public ParamBase () : base()
        {
            // Subclass constructors call this first and then overwrite ClassName with their own
            // value.
            ClassName = "ParamBase";
        }



        /// <summary>MaxNumberAssignments</summary>
        [JsonProperty("maxNumberAssignments")]
        public long MaxNumberAssignments { get; set; }


        /// <summary>MinNumberSignatures</summary>
        [JsonProperty("minNumberSignatures")]
        public long MinNumberSignatures { get; set; }


        /// <summary>TanRequired</summary>
        [JsonProperty("tanRequired")]
        public bool TanRequired { get; set; }



        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            // None of the three fields is printed, so the summary is the segment base text plus
            // three spaces.
            string retVal = base.ToString();
            retVal += "   ";

            return retVal;
        }
        

	}
}
