using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'TaskResultBuildingLoanTransaction'
     * It contains explanations for every property of the DTO
     */
    public class TaskResultBuildingLoanTransaction : TaskResult
    {
        public TaskResultBuildingLoanTransaction()
        {
            ClassName = "TaskResultBuildingLoanTransaction";
        }


       
        /// <summary>
        /// With no own properties, the result is always the base text followed by three spaces,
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
