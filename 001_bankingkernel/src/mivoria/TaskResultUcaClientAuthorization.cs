using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Das Ergebnis der Aktion "submitUcaClientAuthorization"</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TaskResultUcaClientAuthorization : TaskResult
    {
        /// <summary>
        /// Adds no members; only the ClassName distinguishes it from TaskResult.
        /// </summary>
        public TaskResultUcaClientAuthorization()
        {
            ClassName = "TaskResultUcaClientAuthorization";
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
