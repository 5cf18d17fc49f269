/*
 * Task that refers to an existing standing order by access data, account data and an order
 * identification string.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskStandingOrderChangeReservations : TaskKernel
    {
        public TaskStandingOrderChangeReservations() : base()
        {
            ClassName = "TaskStandingOrderChangeReservations";
        }

        /// <summary>
        /// Nothing is checked here. An empty identification is still serialized, while a null one
        /// is dropped by CFConnector's null-ignoring settings.
        /// </summary>
        public TaskStandingOrderChangeReservations(AccessDto access, AccountDto account, string orderIdentification) : base()
        {
            ClassName = "TaskStandingOrderChangeReservations";
            Access = access;
            Account = account;
            OrderIdentification = orderIdentification;
        }

        [JsonProperty("orderIdentification")]
        public string OrderIdentification { get; set; }

        /// <summary>
        /// The identification is printed only when it is neither null nor empty, followed by three
        /// spaces.
        /// </summary>
        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (OrderIdentification != null && OrderIdentification.Length > 0)
            {
                s += OrderIdentification.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
