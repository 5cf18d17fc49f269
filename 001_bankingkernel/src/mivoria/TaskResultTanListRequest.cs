/*
 * A TaskResult subtype with no own data. It sets ClassName and appends three spaces in ToString.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultTanListRequest : TaskResult
    {
        public TaskResultTanListRequest() { ClassName = "TaskResultTanListRequest"; }
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            return res;
        }
    }
}
