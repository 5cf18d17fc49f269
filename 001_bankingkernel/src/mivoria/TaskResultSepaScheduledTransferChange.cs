/*
 * A TaskResult subtype for a scheduled SEPA transfer change. It only sets its class name and
 * appends three spaces to the base text.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultSepaScheduledTransferChange : TaskResult
    {
        public TaskResultSepaScheduledTransferChange()
        {
            ClassName = "TaskResultSepaScheduledTransferChange";
        }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            return result;
        }
    }
}
