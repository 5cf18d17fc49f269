/*
 * A TaskResult subtype that adds nothing beyond its class name and three trailing spaces in
 * ToString.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultPinChange : TaskResult
    {
        public TaskResultPinChange()
        {
            ClassName = "TaskResultPinChange";
        }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            return result;
        }
    }
}
