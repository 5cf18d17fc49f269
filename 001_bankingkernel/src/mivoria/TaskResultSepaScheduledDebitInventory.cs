/*
 * Subclass of TaskResult with no fields, so any results it carries sit in inherited members such
 * as ResultDtos.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultSepaScheduledDebitInventory : TaskResult
    {
        /// <summary>Standard constructor</summary> 
		public TaskResultSepaScheduledDebitInventory () : base()
        {
            ClassName = "TaskResultSepaScheduledDebitInventory";
        }
	    
        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            // The base summary already ends in three spaces, so this result ends in at least six.
            string retVal = base.ToString();
            retVal += "   ";

            return retVal;
        }
        

	}
}
