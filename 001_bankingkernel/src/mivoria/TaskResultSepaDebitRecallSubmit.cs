using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'TaskResultSepaDebitRecallSubmit'
     * It contains explanations for every property of the DTO
     */
    public class TaskResultSepaDebitRecallSubmit : TaskResult
    {

        public TaskResultSepaDebitRecallSubmit()
        {
            ClassName = "TaskResultSepaDebitRecallSubmit";
        }
        
        /// <summary>
        /// No properties of its own are written; the result is the base text followed by three
        /// spaces, e.g. "B   ".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            
            return result;
        }
    }
}
