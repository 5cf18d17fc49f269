using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Task result of single SEPA payments 'Database overview of scheduled SEPA individual transfers'
    /// </summary>
    public class TaskResultSepaScheduledTransferInventory : TaskResult
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public TaskResultSepaScheduledTransferInventory()
        {
            // Adds no fields. The type name in ClassName is what differs from other TaskResult
            // messages.
            ClassName = "TaskResultSepaScheduledTransferInventory";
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
