/*
 * A task request for deleting a collective SEPA scheduled debit; it has the same shape as the
 * business variant, carrying access data and the debit object.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskCollectiveSepaScheduledDebitDelete : TaskKernel
    {
        public TaskCollectiveSepaScheduledDebitDelete()
        {
            this.ClassName = "TaskCollectiveSepaScheduledDebitDelete";
        }
        /// <summary>
        /// Both arguments are stored unchanged; ClassName is set here as well because this
        /// constructor does not chain to the parameterless one.
        /// </summary>
        public TaskCollectiveSepaScheduledDebitDelete( AccessDto access, CollectiveSepaScheduledDebitDto collectiveSepaScheduledDebit )
        {
            this.ClassName = "TaskCollectiveSepaScheduledDebitDelete";
            this.Access = access;
            this.CollectiveSepaScheduledDebit = collectiveSepaScheduledDebit;
        }

        /// <summary>
        /// "collectiveSepaScheduledDebit"
        /// </summary>
        [JsonProperty("collectiveSepaScheduledDebit")]
        public CollectiveSepaScheduledDebitDto CollectiveSepaScheduledDebit { get; set; }

        /// <summary>
        /// The debit's text follows the base text only when the debit is non-null.
        /// </summary>
        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            if ( null != CollectiveSepaScheduledDebit ) { s += CollectiveSepaScheduledDebit.ToString();  s += "   "; }
            return s;
        }
    }
}
