/*
 * Adds nothing to TaskResult beyond its ClassName and a ToString that appends three spaces.
 */
namespace mivoria
{
    public class TaskResultDepotTurnovers : TaskResult
    {
        public TaskResultDepotTurnovers()
        {
            ClassName = "TaskResultDepotTurnovers";
        }

        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            return outtext;
        }
    }
}
