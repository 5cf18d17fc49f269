/*
 * A TaskResult subtype with no members beyond ClassName. ToString only appends three spaces to the
 * base text.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultStandingOrderInventory : TaskResult
    {
        public TaskResultStandingOrderInventory() { ClassName = "TaskResultStandingOrderInventory"; }
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            return res;
        }
    }
}
