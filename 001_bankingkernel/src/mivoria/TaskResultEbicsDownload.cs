/*
 * Adds nothing to TaskResult beyond its ClassName and a ToString that appends three spaces.
 */
namespace mivoria
{
    public class TaskResultEbicsDownload : TaskResult
    {
        public TaskResultEbicsDownload()
        {
            ClassName = "TaskResultEbicsDownload";
        }

        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            return outtext;
        }
    }
}
