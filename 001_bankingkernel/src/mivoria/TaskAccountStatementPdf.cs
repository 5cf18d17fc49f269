/*
 * Task requesting an account statement as PDF. It carries the inherited access and account plus an
 * optional statement number and year.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskAccountStatementPdf : TaskKernel
    {
        public TaskAccountStatementPdf()
        {
            this.ClassName = "TaskAccountStatementPdf";
        }

        /// <summary>
        /// Fills the inherited Access and Account. Statement number and year stay unset, so the
        /// year is 0.
        /// </summary>
        public TaskAccountStatementPdf(AccessDto access, AccountDto account)
        {
            this.ClassName = "TaskAccountStatementPdf";
            this.Access = access;
            this.Account = account;
        }

        [JsonProperty("accountStatementNumber")]
        public string AccountStatementNumber {get;set;}
        [JsonProperty("accountStatementYear")]
        public long AccountStatementYear {get;set;}

        /// <summary>
        /// Only AccountStatementNumber is appended to the TaskKernel text; the year is not printed.
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.AccountStatementNumber != null && this.AccountStatementNumber.Length > 0)
            {
                ret = ret + this.AccountStatementNumber;
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
