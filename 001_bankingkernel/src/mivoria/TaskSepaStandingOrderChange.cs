/*
 * Task that pairs access data with a SEPA standing order object, which is serialized under
 * "sepaStandingOrder".
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskSepaStandingOrderChange : TaskKernel
    {
        public TaskSepaStandingOrderChange() : base()
        {
            ClassName = "TaskSepaStandingOrderChange";
        }

        /// <summary>
        /// Neither argument is checked. A null standing order is omitted from the JSON by the
        /// null-ignoring settings CFConnector uses.
        /// </summary>
        public TaskSepaStandingOrderChange(AccessDto access, SepaStandingOrderDto sepaStandingOrder) : base()
        {
            ClassName = "TaskSepaStandingOrderChange";
            Access = access;
            SepaStandingOrder = sepaStandingOrder;
        }

        [JsonProperty("sepaStandingOrder")]
        public SepaStandingOrderDto SepaStandingOrder { get; set; }

        /// <summary>
        /// The standing order's text is appended only when it is not null.
        /// </summary>
        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (SepaStandingOrder != null)
            {
                s += SepaStandingOrder.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
