using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'TaskResultCollectiveSepaScheduledTransferSubmit'
     * It contains explanations for every property of the DTO
     */
    public class TaskResultCollectiveSepaScheduledTransferSubmit : TaskResult
    {

  

        public TaskResultCollectiveSepaScheduledTransferSubmit()
        {
            ClassName = "TaskResultCollectiveSepaScheduledTransferSubmit";
        }


        /// <summary>
        /// This type declares no properties, so its text is the base text with three trailing
        /// spaces, e.g. "B" becomes "B   ".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
         
            return result;
        }
    }
}
