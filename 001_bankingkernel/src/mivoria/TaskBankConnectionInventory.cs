/*
 * A task request carrying access data and a WithKeyData flag, serialized with Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Inquire of list of connections known to the kernel.
    /// </summary>
    public class TaskBankConnectionInventory : TaskKernel
    {
        public TaskBankConnectionInventory()
        {
            this.ClassName = "TaskBankConnectionInventory";
        }
        /// <summary>
        /// Access is not declared in this class and is set from the argument as given; WithKeyData
        /// keeps false unless set afterwards.
        /// </summary>
        public TaskBankConnectionInventory( AccessDto access )
        {
            this.ClassName = "TaskBankConnectionInventory";
            this.Access = access;
        }

        /// <summary>
        /// "withKeyData"
        /// </summary>
        [JsonProperty("withKeyData")]
        public bool WithKeyData { get; set; }

        /// <summary>
        /// WithKeyData never appears in the output.
        /// </summary>
        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            return s;
        }
    }
}
