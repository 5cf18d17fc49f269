/*
 * Describes an order status request on top of TaskKernel. It holds a list of security order status
 * strings, boolean switches for which orders and details to include, an optional order
 * identification and number, and a date period. Newtonsoft.Json binds each property to the key in
 * its attribute. ToString adds only the identification, the number and the two period dates.
 */
using System;
using System.Collections.Generic;

namespace mivoria
{
    public class TaskOrderStatus : TaskKernel
    {
        public TaskOrderStatus()
        {
            ClassName = "TaskOrderStatus";
        }

        public TaskOrderStatus(AccessDto access, AccountDto account)
        {
            ClassName = "TaskOrderStatus";
            Access = access;
            Account = account;
        }

        /// <summary>
        /// Starts empty and is left out of ToString. With default Newtonsoft settings,
        /// deserialization appends to this existing list.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("securityOrderStatuses")]
        public List<string> SecurityOrderStatuses { get; set; } = new List<string>();

        [Newtonsoft.Json.JsonProperty("orderInformationRequired")]
        public Boolean OrderInformationRequired { get; set; }

        [Newtonsoft.Json.JsonProperty("allDepots")]
        public Boolean AllDepots { get; set; }

        [Newtonsoft.Json.JsonProperty("additionalInformationRequired")]
        public Boolean AdditionalInformationRequired { get; set; }

        [Newtonsoft.Json.JsonProperty("onlySelfIssuedOrders")]
        public Boolean OnlySelfIssuedOrders { get; set; }

        [Newtonsoft.Json.JsonProperty("orderIdentification")]
        public String OrderIdentification { get; set; }

        [Newtonsoft.Json.JsonProperty("orderNumber")]
        public String OrderNumber { get; set; }

        /// <summary>
        /// PeriodFromDate and PeriodToDate are independent nullable objects. Nothing here checks
        /// that both are set together or that the from date comes first.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("periodFromDate")]
        public DateTimeDto PeriodFromDate { get; set; }

        [Newtonsoft.Json.JsonProperty("periodToDate")]
        public DateTimeDto PeriodToDate { get; set; }

        [Newtonsoft.Json.JsonProperty("openOrders")]
        public Boolean OpenOrders { get; set; }

        [Newtonsoft.Json.JsonProperty("executedOrder")]
        public Boolean ExecutedOrder { get; set; }

        [Newtonsoft.Json.JsonProperty("billedOrder")]
        public Boolean BilledOrder { get; set; }

        [Newtonsoft.Json.JsonProperty("canceledOrder")]
        public Boolean CanceledOrder { get; set; }

        /// <summary>
        /// The seven boolean flags and the status list never appear, so two requests that differ
        /// only in them print the same. With OrderNumber "7" alone set, the result is base + "   7
        /// ".
        /// </summary>
        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            if (OrderIdentification != null && OrderIdentification.Length > 0)
            {
                outtext += OrderIdentification;
                outtext += "   ";
            }
            if (OrderNumber != null && OrderNumber.Length > 0)
            {
                outtext += OrderNumber;
                outtext += "   ";
            }
            if (PeriodFromDate != null)
            {
                outtext += PeriodFromDate;
                outtext += "   ";
            }
            if (PeriodToDate != null)
            {
                outtext += PeriodToDate;
                outtext += "   ";
            }
            return outtext;
        }
    }
}
