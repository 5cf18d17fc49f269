/*
 * A TaskKernel task that submits a collective SEPA express transfer, carrying a SepaTransferDto
 * payload and a single-booking flag. The parameterless constructor leaves the payload null; the
 * two-argument one fills Access and the payload.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskCollectiveSepaTransferExpressSubmit : TaskKernel
    {
        public TaskCollectiveSepaTransferExpressSubmit()
        {
            ClassName = "TaskCollectiveSepaTransferExpressSubmit";
        }

        /// <summary>
        /// Sets ClassName itself instead of chaining to the parameterless constructor, so the two
        /// literals must be kept equal. SingleBookingWanted stays false unless set afterwards.
        /// </summary>
        public TaskCollectiveSepaTransferExpressSubmit(AccessDto access, SepaTransferDto collectiveSepaTransfer)
        {
            ClassName = "TaskCollectiveSepaTransferExpressSubmit";
            Access = access;
            CollectiveSepaTransfer = collectiveSepaTransfer;
        }

        [JsonProperty("collectiveSepaTransfer")]
        public SepaTransferDto CollectiveSepaTransfer { get; set; }

        /// <summary>
        /// Not included in ToString; it defaults to false when its key is absent.
        /// </summary>
        [JsonProperty("singleBookingWanted")]
        public bool SingleBookingWanted { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (CollectiveSepaTransfer != null)
            {
                result += CollectiveSepaTransfer.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
