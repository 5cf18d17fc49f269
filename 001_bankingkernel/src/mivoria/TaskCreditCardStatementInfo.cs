/*
 * A task request for credit card statement information, identified only by access data and an
 * account.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskCreditCardStatementInfo : TaskKernel
    {
        public TaskCreditCardStatementInfo()
        {
            this.ClassName = "TaskCreditCardStatementInfo";
        }
        /// <summary>
        /// Access and Account are inherited members, not declared in this class.
        /// </summary>
        public TaskCreditCardStatementInfo( AccessDto access, AccountDto account )
        {
            this.ClassName = "TaskCreditCardStatementInfo";
            this.Access = access;
            this.Account = account;
        }

        /// <summary>
        /// Adds only three spaces to the base text.
        /// </summary>
        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            return s;
        }
    }
}
