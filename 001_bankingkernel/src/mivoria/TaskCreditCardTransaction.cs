/*
 * A task request for credit card transactions of one account, optionally bounded by from and to
 * dates.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskCreditCardTransaction : TaskKernel
    {
        public TaskCreditCardTransaction()
        {
            this.ClassName = "TaskCreditCardTransaction";
        }
        /// <summary>
        /// Leaves both dates null; they are set through their properties.
        /// </summary>
        public TaskCreditCardTransaction( AccessDto access, AccountDto account )
        {
            this.ClassName = "TaskCreditCardTransaction";
            this.Access = access;
            this.Account = account;
        }

        /// <summary>
        /// "fromDate"
        /// </summary>
        [JsonProperty("fromDate")]
        public DateTimeDto FromDate { get; set; }

        /// <summary>
        /// "toDate"
        /// </summary>
        [JsonProperty("toDate")]
        public DateTimeDto ToDate { get; set; }

        /// <summary>
        /// Each date is appended only if set; e.g. with only FromDate the result is base + "   " +
        /// FromDate + "   ", and no marker shows which bound is missing.
        /// </summary>
        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            if ( null != FromDate ) { s += FromDate.ToString();  s += "   "; }
            if ( null != ToDate ) { s += ToDate.ToString();  s += "   "; }
            return s;
        }
    }
}
