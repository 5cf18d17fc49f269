/*
 * Adds nothing to TaskResult except its own class name, which is set after the base constructor.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultMobileToMobileTransferVerifiedSubmit : TaskResult
    {
        /// <summary>Standard constructor</summary> 
		public TaskResultMobileToMobileTransferVerifiedSubmit () : base()
        {
            ClassName = "TaskResultMobileToMobileTransferVerifiedSubmit";
        }
	    
        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            // The output is the TaskResult text followed by one more three-space separator.
            string retVal = base.ToString();
            retVal += "   ";

            return retVal;
        }
        

	}
}
