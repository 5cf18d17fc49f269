using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Das Ergebnis der Einreichung einer Zahlungsdatei</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TaskResultPaymentFileRelease : TaskResult
    {
        /// <summary>
        /// Adds no members; only the ClassName set here distinguishes it from TaskResult.
        /// </summary>
        public TaskResultPaymentFileRelease()
        {
            ClassName = "TaskResultPaymentFileRelease";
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
