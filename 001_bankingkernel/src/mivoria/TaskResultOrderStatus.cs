using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'TaskResultOrderStatus'
     * It contains explanations for every property of the DTO
     */
    public class TaskResultOrderStatus : TaskResult
    {
        public TaskResultOrderStatus()
        {
            ClassName = "TaskResultOrderStatus";
        }


       
        /// <summary>
        /// With no own properties, the output is the base text plus three spaces; "B" gives "B   ".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
           
            return result;
        }
    }
}
