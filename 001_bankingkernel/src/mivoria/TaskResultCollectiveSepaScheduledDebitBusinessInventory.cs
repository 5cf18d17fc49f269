using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Das Ergebnis der Aktion "getCollectiveSepaScheduledDebitBusinessInventory"</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TaskResultCollectiveSepaScheduledDebitBusinessInventory : TaskResult
    {
        /// <summary>
        /// Adds no members of its own; only the ClassName set here distinguishes it from
        /// TaskResult.
        /// </summary>
        public TaskResultCollectiveSepaScheduledDebitBusinessInventory()
        {
            ClassName = "TaskResultCollectiveSepaScheduledDebitBusinessInventory";
        }
        /// <summary>
        /// Returns the base text plus three trailing spaces.
        /// </summary>
        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            return r;
        }

    }
}
