using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Das Ergebnis der Aktion "getUpdBpd"</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TaskResultUpdBpd : TaskResult
    {
        /// <summary>
        /// Adds no members; it differs from TaskResult only in ClassName.
        /// </summary>
        public TaskResultUpdBpd()
        {
            ClassName = "TaskResultUpdBpd";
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
