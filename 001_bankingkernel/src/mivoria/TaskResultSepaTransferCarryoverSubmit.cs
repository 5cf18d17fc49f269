/*
 * Adds no fields to TaskResult. It sets ClassName, and its ToString appends three spaces to the
 * base text.
 */
namespace mivoria
{
    public class TaskResultSepaTransferCarryoverSubmit : TaskResult
    {
        public TaskResultSepaTransferCarryoverSubmit()
        {
            ClassName = "TaskResultSepaTransferCarryoverSubmit";
        }

        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            return outtext;
        }
    }
}
