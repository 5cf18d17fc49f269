using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'TaskResultBankConnectionInventory'
     * It contains explanations for every property of the DTO
     */
    public class TaskResultBankConnectionInventory : TaskResult
    {
        public TaskResultBankConnectionInventory()
        {
            ClassName = "TaskResultBankConnectionInventory";
        }
       

        /// <summary>
        /// This class adds no properties, so the text is the base text plus three spaces. For
        /// example, base "B" gives "B   ".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
          
            return result;
        }
    }
}
