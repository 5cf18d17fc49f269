/*
 * A task request with no fields of its own; the constructor sets only the inherited Access and
 * ClassName.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskRestoreUpdBpd : TaskKernel
    {
        public TaskRestoreUpdBpd()
        {
            this.ClassName = "TaskRestoreUpdBpd";
        }
        public TaskRestoreUpdBpd( AccessDto access )
        {
            this.ClassName = "TaskRestoreUpdBpd";
            this.Access = access;
        }

        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            return s;
        }
    }
}
