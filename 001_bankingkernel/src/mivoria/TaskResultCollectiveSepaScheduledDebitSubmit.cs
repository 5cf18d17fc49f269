using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Task result for SEPA Direct Debit transfer GDDS with own format with collective booking
    /// </summary>
    public class TaskResultCollectiveSepaScheduledDebitSubmit : TaskResult
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public TaskResultCollectiveSepaScheduledDebitSubmit()
        {
            // Adds no fields. The type name in ClassName is what differs from other TaskResult
            // messages.
            ClassName = "TaskResultCollectiveSepaScheduledDebitSubmit";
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
