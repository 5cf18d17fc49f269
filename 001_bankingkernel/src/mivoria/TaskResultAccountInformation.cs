using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// result message of communication protocol 2.2.10 BankingMessage to get account information
    /// </summary>
    public class TaskResultAccountInformation : TaskResult
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public TaskResultAccountInformation()
        {
            // Adds no fields. The type name in ClassName is what differs from other TaskResult
            // messages.
            ClassName = "TaskResultAccountInformation";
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
