/*
 * A TaskResult with no extra data. It sets ClassName, and ToString only appends three spaces.
 */
namespace mivoria
{
    public class TaskResultGeneralDepotData : TaskResult
    {
        public TaskResultGeneralDepotData()
        {
            ClassName = "TaskResultGeneralDepotData";
        }

        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            return outtext;
        }
    }
}
