using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Das Ergebnis der Aktion "getTimeDepositInventory"</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TaskResultTimeDepositInventory : TaskResult
    {
        /// <summary>
        /// Adds no members; only the ClassName distinguishes it from TaskResult.
        /// </summary>
        public TaskResultTimeDepositInventory()
        {
            ClassName = "TaskResultTimeDepositInventory";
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
