/*
 * Task to submit a SEPA scheduled transfer, pairing the inherited access with the transfer to
 * submit.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskSepaScheduledTransferSubmit : TaskKernel
    {
        public TaskSepaScheduledTransferSubmit()
        {
            this.ClassName = "TaskSepaScheduledTransferSubmit";
        }

        /// <summary>
        /// Sets access and transfer only; the inherited Account is not assigned.
        /// </summary>
        public TaskSepaScheduledTransferSubmit(AccessDto access, SepaScheduledTransferDto sepaScheduledTransfer)
        {
            this.ClassName = "TaskSepaScheduledTransferSubmit";
            this.Access = access;
            this.SepaScheduledTransfer = sepaScheduledTransfer;
        }

        [JsonProperty("sepaScheduledTransfer")]
        public SepaScheduledTransferDto SepaScheduledTransfer {get;set;}

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            // A null transfer leaves the result as the TaskKernel text plus three spaces;
            // otherwise the transfer's own text follows, then three spaces.
            if (this.SepaScheduledTransfer != null)
            {
                ret = ret + this.SepaScheduledTransfer.ToString();
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
