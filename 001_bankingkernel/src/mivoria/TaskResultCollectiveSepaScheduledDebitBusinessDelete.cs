/*
 * Result type that adds no fields to TaskResult, so it differs from it only by its class name.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultCollectiveSepaScheduledDebitBusinessDelete : TaskResult
    {
        /// <summary>Standard constructor</summary> 
		public TaskResultCollectiveSepaScheduledDebitBusinessDelete () : base()
        {
            ClassName = "TaskResultCollectiveSepaScheduledDebitBusinessDelete";
        }
	    
        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            // Adds just a further three spaces to the TaskResult summary.
            string retVal = base.ToString();
            retVal += "   ";

            return retVal;
        }
        

	}
}
