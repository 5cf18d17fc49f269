using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Das Ergebnis der Aktion "getBalance"</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TaskResultBalance : TaskResult
    {
        /// <summary>
        /// Adds no members; it differs from TaskResult only in the ClassName set here.
        /// </summary>
        public TaskResultBalance()
        {
            ClassName = "TaskResultBalance";
        }
        /// <summary>
        /// Appends three spaces even though nothing follows.
        /// </summary>
        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            return r;
        }

    }
}
