/*
 * A TaskResult type for TAN list information that adds no members; ToString returns the base text
 * with three spaces appended.
 */
namespace mivoria
{
    public class TaskResultTanListInformation : TaskResult
    {
        public TaskResultTanListInformation()
        {
            ClassName = "TaskResultTanListInformation";
        }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            return result;
        }
    }
}
