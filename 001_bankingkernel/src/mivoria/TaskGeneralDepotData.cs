/*
 * General depot-data task that adds nothing to TaskKernel beyond its className and an
 * access-plus-account constructor. ToString only adds three spaces to the base text.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskGeneralDepotData : TaskKernel
    {
        public TaskGeneralDepotData()
        {
            this.ClassName = "TaskGeneralDepotData";
        }

        public TaskGeneralDepotData(AccessDto access, AccountDto account)
        {
            this.ClassName = "TaskGeneralDepotData";
            this.Access = access;
            this.Account = account;
        }

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            return ret;
        }
    }
}
