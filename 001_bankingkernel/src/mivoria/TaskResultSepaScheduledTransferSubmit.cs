/*
 * A TaskResult type for a SEPA scheduled transfer submission that adds no data of its own; its
 * ToString is the base text plus three spaces.
 */
namespace mivoria
{
    public class TaskResultSepaScheduledTransferSubmit : TaskResult
    {
        public TaskResultSepaScheduledTransferSubmit()
        {
            ClassName = "TaskResultSepaScheduledTransferSubmit";
        }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            return result;
        }
    }
}
