/*
 * A task request for submitting a collective SEPA scheduled transfer, carrying access data, the
 * transfer object and a flag asking for single booking. The flag defaults to false and is set only
 * through its property, not the constructor.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskCollectiveSepaScheduledTransferSubmit : TaskKernel
    {
        public TaskCollectiveSepaScheduledTransferSubmit()
        {
            this.ClassName = "TaskCollectiveSepaScheduledTransferSubmit";
        }
        /// <summary>
        /// Stores access and transfer unchanged; ClassName is repeated here since this constructor
        /// does not chain to the parameterless one.
        /// </summary>
        public TaskCollectiveSepaScheduledTransferSubmit( AccessDto access, CollectiveSepaScheduledTransferDto collectiveSepaScheduledTransfer )
        {
            this.ClassName = "TaskCollectiveSepaScheduledTransferSubmit";
            this.Access = access;
            this.CollectiveSepaScheduledTransfer = collectiveSepaScheduledTransfer;
        }

        /// <summary>
        /// "collectiveSepaScheduledTransfer"
        /// </summary>
        [JsonProperty("collectiveSepaScheduledTransfer")]
        public CollectiveSepaScheduledTransferDto CollectiveSepaScheduledTransfer { get; set; }

        /// <summary>
        /// "singleBookingWanted"
        /// </summary>
        [JsonProperty("singleBookingWanted")]
        public bool SingleBookingWanted { get; set; }

        /// <summary>
        /// SingleBookingWanted is omitted; only the transfer's text is appended when present.
        /// </summary>
        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            if ( null != CollectiveSepaScheduledTransfer ) { s += CollectiveSepaScheduledTransfer.ToString();  s += "   "; }
            return s;
        }
    }
}
