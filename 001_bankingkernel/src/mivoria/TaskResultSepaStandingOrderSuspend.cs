/*
 * Subclass of TaskResult with no members of its own beyond the class name.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultSepaStandingOrderSuspend : TaskResult
    {
        /// <summary>Standard constructor</summary> 
		public TaskResultSepaStandingOrderSuspend () : base()
        {
            ClassName = "TaskResultSepaStandingOrderSuspend";
        }
	    
        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            // Base summary plus three spaces; nothing else is added.
            string retVal = base.ToString();
            retVal += "   ";

            return retVal;
        }
        

	}
}
