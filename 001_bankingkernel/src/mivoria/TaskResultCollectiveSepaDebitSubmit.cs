/*
 * Adds no data to TaskResult. It only sets ClassName, and its ToString appends three spaces to the
 * base text.
 */
namespace mivoria
{
    public class TaskResultCollectiveSepaDebitSubmit : TaskResult
    {
        public TaskResultCollectiveSepaDebitSubmit()
        {
            ClassName = "TaskResultCollectiveSepaDebitSubmit";
        }

        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            return outtext;
        }
    }
}
