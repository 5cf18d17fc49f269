/*
 * A task result type adding no fields; only ClassName and the three trailing spaces in ToString
 * set it apart from TaskResult.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultStatusProtocol : TaskResult
    {
        public TaskResultStatusProtocol()
        {
            this.ClassName = "TaskResultStatusProtocol";
        }

        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            return s;
        }
    }
}
