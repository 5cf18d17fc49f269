/*
 * A TaskResult subtype without own fields. Its ToString is the base text followed by three spaces.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultPinUnlock : TaskResult
    {
        public TaskResultPinUnlock() { ClassName = "TaskResultPinUnlock"; }
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            return res;
        }
    }
}
