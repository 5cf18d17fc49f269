/*
 * A TaskResult subtype with no fields of its own; its text is the base text plus three spaces.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultTanListLock : TaskResult
    {
        public TaskResultTanListLock()
        {
            ClassName = "TaskResultTanListLock";
        }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            return result;
        }
    }
}
