/*
 * Result type for an account statement PDF that adds no fields. Its text is the base text plus
 * three spaces.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultAccountStatementPdf : TaskResult
    {
        public TaskResultAccountStatementPdf() : base()
        {
            ClassName = "TaskResultAccountStatementPdf";
        }

        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            return s;
        }
    }
}
