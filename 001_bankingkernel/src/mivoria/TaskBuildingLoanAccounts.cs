/*
 * A TaskKernel subtype with no fields of its own. Its constructors set the inherited Access and,
 * optionally, Account.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskBuildingLoanAccounts : TaskKernel
    {
        public TaskBuildingLoanAccounts() { ClassName = "TaskBuildingLoanAccounts"; }

        /// <summary>
        /// Leaves Account at whatever default TaskKernel gives it.
        /// </summary>
        public TaskBuildingLoanAccounts(AccessDto access)
        {
            ClassName = "TaskBuildingLoanAccounts"; Access = access;
        }
        public TaskBuildingLoanAccounts(AccessDto access, AccountDto account)
        {
            ClassName = "TaskBuildingLoanAccounts"; Access = access;
            Account = account;
        }
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            return res;
        }
    }
}
