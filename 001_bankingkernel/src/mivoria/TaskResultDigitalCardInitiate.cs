/*
 * A TaskResult subtype with no fields of its own. It only fixes ClassName and adds three spaces to
 * the base text.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultDigitalCardInitiate : TaskResult
    {
        public TaskResultDigitalCardInitiate() { ClassName = "TaskResultDigitalCardInitiate"; }
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            return res;
        }
    }
}
