/*
 * Task built from access alone with no fields of its own. ToString appends three spaces to the
 * TaskKernel text.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskUpdBpd : TaskKernel
    {
        public TaskUpdBpd()
        {
            this.ClassName = "TaskUpdBpd";
        }

        public TaskUpdBpd(AccessDto access)
        {
            this.ClassName = "TaskUpdBpd";
            this.Access = access;
        }

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            return ret;
        }
    }
}
