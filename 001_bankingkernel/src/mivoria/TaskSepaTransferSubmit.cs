/*
 * Task that pairs access data with one SEPA transfer object, mapped to JSON; the second
 * constructor sets both in a single call.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskSepaTransferSubmit : TaskKernel
    {
        /// <summary>Standard constructor</summary> 
		public TaskSepaTransferSubmit () : base()
        {
            ClassName = "TaskSepaTransferSubmit";
        }

        /// <summary>
        /// Constructor setting all properties
        /// </summary>
		public TaskSepaTransferSubmit (AccessDto access, SepaTransferDto sepaTransfer) : base()
        {
            // Sets ClassName directly rather than chaining to the default constructor, so both
            // constructors assign the same name and changing one means changing the other.
            ClassName = "TaskSepaTransferSubmit";
            Access=access;
            SepaTransfer=sepaTransfer;
        }
	    


        /// <summary>SepaTransfer</summary>
        [JsonProperty("sepaTransfer")]
        public SepaTransferDto SepaTransfer  { get; set; }


        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            string retVal = base.ToString();
            retVal += "   ";

            // The transfer object's own ToString supplies its text, and a null transfer is
            // skipped.
            if(SepaTransfer != null)
            {
                retVal += SepaTransfer.ToString();
                retVal += "   ";
            }

            return retVal;
        }
        

	}
}
