using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// result message with depot entries as segments
    /// </summary>
    public class TaskResultDepotEntries : TaskResult
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public TaskResultDepotEntries()
        {
            // Adds no fields. The type name in ClassName is what differs from other TaskResult
            // messages.
            ClassName = "TaskResultDepotEntries";
        }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // The result is always the base text plus three spaces.
            string retval = "";
            retval += base.ToString() + "   ";
            return retval;
        }
    }
}
