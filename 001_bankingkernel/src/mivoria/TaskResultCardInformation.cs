/*
 * A TaskResult subtype with no fields of its own. Its text is the base text followed by three
 * spaces.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultCardInformation : TaskResult
    {
        public TaskResultCardInformation()
        {
            ClassName = "TaskResultCardInformation";
        }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            return result;
        }
    }
}
