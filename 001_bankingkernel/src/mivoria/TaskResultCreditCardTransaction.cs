/*
 * A TaskResult with no fields of its own. It sets ClassName, and ToString adds three spaces to the
 * base text.
 */
namespace mivoria
{
    public class TaskResultCreditCardTransaction : TaskResult
    {
        public TaskResultCreditCardTransaction()
        {
            ClassName = "TaskResultCreditCardTransaction";
        }

        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            return outtext;
        }
    }
}
