/*
 * Result type for a collective foreign transfer that adds no fields. Its text is the base text
 * plus three spaces.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultCollectiveForeignTransfer : TaskResult
    {
        public TaskResultCollectiveForeignTransfer() : base()
        {
            ClassName = "TaskResultCollectiveForeignTransfer";
        }

        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            return s;
        }
    }
}
