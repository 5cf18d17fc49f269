/*
 * A task request carrying only access data; its string form adds three spaces to the base text.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskPinUnlock : TaskKernel
    {
        public TaskPinUnlock()
        {
            this.ClassName = "TaskPinUnlock";
        }
        public TaskPinUnlock( AccessDto access )
        {
            this.ClassName = "TaskPinUnlock";
            this.Access = access;
        }

        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            return s;
        }
    }
}
