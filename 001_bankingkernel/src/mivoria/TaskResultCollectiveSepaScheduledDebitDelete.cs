using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'TaskResultCollectiveSepaScheduledDebitDelete'
     * It contains explanations for every property of the DTO
     */
    public class TaskResultCollectiveSepaScheduledDebitDelete : TaskResult
    {
        public TaskResultCollectiveSepaScheduledDebitDelete()
        {
            ClassName = "TaskResultCollectiveSepaScheduledDebitDelete";
        }
       
        /// <summary>
        /// Nothing is added beyond the separator; the output is the base text plus three spaces,
        /// e.g. "B" becomes "B   ".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            
            return result;
        }
    }
}
