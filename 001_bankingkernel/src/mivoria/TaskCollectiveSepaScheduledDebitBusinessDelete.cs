/*
 * A task request for deleting a business collective SEPA scheduled debit, pairing access data with
 * the debit object; Newtonsoft.Json serializes the debit under "collectiveSepaScheduledDebit".
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskCollectiveSepaScheduledDebitBusinessDelete : TaskKernel
    {
        public TaskCollectiveSepaScheduledDebitBusinessDelete()
        {
            this.ClassName = "TaskCollectiveSepaScheduledDebitBusinessDelete";
        }
        /// <summary>
        /// Stores both arguments as given, so a null debit stays null and is simply left out of
        /// ToString.
        /// </summary>
        public TaskCollectiveSepaScheduledDebitBusinessDelete( AccessDto access, CollectiveSepaScheduledDebitDto collectiveSepaScheduledDebit )
        {
            this.ClassName = "TaskCollectiveSepaScheduledDebitBusinessDelete";
            this.Access = access;
            this.CollectiveSepaScheduledDebit = collectiveSepaScheduledDebit;
        }

        /// <summary>
        /// "collectiveSepaScheduledDebit"
        /// </summary>
        [JsonProperty("collectiveSepaScheduledDebit")]
        public CollectiveSepaScheduledDebitDto CollectiveSepaScheduledDebit { get; set; }

        /// <summary>
        /// Appends the debit's own ToString text after the base text when the debit is set.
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
