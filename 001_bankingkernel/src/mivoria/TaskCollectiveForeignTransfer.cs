/*
 * Task that pairs access data with a collective foreign transfer object, which is serialized under
 * "collectiveForeignTransfer".
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskCollectiveForeignTransfer : TaskKernel
    {
        public TaskCollectiveForeignTransfer() : base()
        {
            ClassName = "TaskCollectiveForeignTransfer";
        }

        /// <summary>
        /// No argument is checked. A null transfer is dropped from the JSON by the null-ignoring
        /// settings CFConnector uses, so the task is sent without it.
        /// </summary>
        public TaskCollectiveForeignTransfer(AccessDto access, CollectiveForeignTransferDto collectiveForeignTransfer) : base()
        {
            ClassName = "TaskCollectiveForeignTransfer";
            Access = access;
            CollectiveForeignTransfer = collectiveForeignTransfer;
        }

        [JsonProperty("collectiveForeignTransfer")]
        public CollectiveForeignTransferDto CollectiveForeignTransfer { get; set; }

        /// <summary>
        /// The transfer's text is appended only when the transfer is not null.
        /// </summary>
        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (CollectiveForeignTransfer != null)
            {
                s += CollectiveForeignTransfer.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
