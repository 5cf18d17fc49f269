/*
 * Result type for deleting a scheduled SEPA debit that adds no fields. Its text is the base text
 * plus three spaces.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultSepaScheduledDebitDelete : TaskResult
    {
        public TaskResultSepaScheduledDebitDelete() : base()
        {
            ClassName = "TaskResultSepaScheduledDebitDelete";
        }

        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            return s;
        }
    }
}
