/*
 * A task request for payment files of an account, with an AllAccounts flag and optional from and
 * to dates, serialized by Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskPaymentFileInventory : TaskKernel
    {
        public TaskPaymentFileInventory()
        {
            this.ClassName = "TaskPaymentFileInventory";
        }
        /// <summary>
        /// AllAccounts stays false and both dates null until set through properties.
        /// </summary>
        public TaskPaymentFileInventory( AccessDto access, AccountDto account )
        {
            this.ClassName = "TaskPaymentFileInventory";
            this.Access = access;
            this.Account = account;
        }

        /// <summary>
        /// "allAccounts"
        /// </summary>
        [JsonProperty("allAccounts")]
        public bool AllAccounts { get; set; }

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
        /// AllAccounts is left out; each date appears only when set.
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
