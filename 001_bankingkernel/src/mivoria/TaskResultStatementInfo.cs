using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'TaskResultStatementInfo'
     * It contains explanations for every property of the DTO
     */
    public class TaskResultStatementInfo : TaskResult
    {
        public TaskResultStatementInfo()
        {
            ClassName = "TaskResultStatementInfo";
        }


       
        /// <summary>
        /// Only the separator is added, so the output is the base text with three trailing spaces,
        /// e.g. "B   ".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
         
            return result;
        }
    }
}
