/*
 * Task for a SEPA reference account with no fields beyond TaskKernel. The constructor fills access
 * and account, and ToString adds three spaces to the base text.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskSepaReferenceAccount : TaskKernel
    {
        public TaskSepaReferenceAccount()
        {
            this.ClassName = "TaskSepaReferenceAccount";
        }

        public TaskSepaReferenceAccount(AccessDto access, AccountDto account)
        {
            this.ClassName = "TaskSepaReferenceAccount";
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
