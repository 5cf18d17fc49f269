using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'TaskResultSepaScheduledDebitBusinessInventory'
     * It contains explanations for every property of the DTO
     */
    public class TaskResultSepaScheduledDebitBusinessInventory : TaskResult
    {
        public TaskResultSepaScheduledDebitBusinessInventory()
        {
            ClassName = "TaskResultSepaScheduledDebitBusinessInventory";
        }
        


        /// <summary>
        /// This type adds no properties, so the result is the base text plus three spaces; base "B"
        /// gives "B   ".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            
            return result;
        }
    }
}
