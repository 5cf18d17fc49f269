/*
 * A TaskResult subtype for a collective SEPA business debit submit. It adds no data, and ToString
 * only appends three spaces to the base text.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultCollectiveSepaDebitBusinessSubmit : TaskResult
    {
        public TaskResultCollectiveSepaDebitBusinessSubmit()
        {
            ClassName = "TaskResultCollectiveSepaDebitBusinessSubmit";
        }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            return result;
        }
    }
}
