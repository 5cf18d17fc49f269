using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Das Ergebnis der Aktion "submitCollectiveSepaScheduledDebitBusiness"</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TaskResultCollectiveSepaScheduledDebitBusinessSubmit : TaskResult
    {
        /// <summary>
        /// Adds no members; only the ClassName set here distinguishes it from TaskResult.
        /// </summary>
        public TaskResultCollectiveSepaScheduledDebitBusinessSubmit()
        {
            ClassName = "TaskResultCollectiveSepaScheduledDebitBusinessSubmit";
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
