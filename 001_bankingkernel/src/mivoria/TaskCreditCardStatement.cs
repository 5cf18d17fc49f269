/*
 * Task for a credit card statement, built from access and account data (both inherited) plus an
 * optional billing code.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskCreditCardStatement : TaskKernel
    {
        public TaskCreditCardStatement() : base()
        {
            ClassName = "TaskCreditCardStatement";
        }

        /// <summary>
        /// The billing code is not a constructor argument. Unless it is set later it stays null,
        /// and CFConnector then omits it from the JSON.
        /// </summary>
        public TaskCreditCardStatement(AccessDto access, AccountDto account) : base()
        {
            ClassName = "TaskCreditCardStatement";
            Access = access;
            Account = account;
        }

        [JsonProperty("billingCode")]
        public string BillingCode { get; set; }

        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (BillingCode != null && BillingCode.Length > 0)
            {
                s += BillingCode.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
