/*
 * Request task carrying access data and one scheduled SEPA debit to change. ToString appends the
 * debit's own text after the base text. That text in turn contains the debit's execution date,
 * descriptor and order id when they are set.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskSepaScheduledDebitChange : TaskKernel
    {
        public TaskSepaScheduledDebitChange()
        {
            ClassName = "TaskSepaScheduledDebitChange";
        }

        /// <summary>
        /// Stores the given debit object itself, not a copy, so later edits to that object show up
        /// in this task.
        /// </summary>
        public TaskSepaScheduledDebitChange(AccessDto access, SepaScheduledDebitDto sepaScheduledDebit)

        {
            ClassName = "TaskSepaScheduledDebitChange";
            Access = access;
            SepaScheduledDebit = sepaScheduledDebit;
        }
        [JsonProperty("sepaScheduledDebit")]
        public SepaScheduledDebitDto SepaScheduledDebit { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (SepaScheduledDebit != null)
            {
                result += SepaScheduledDebit.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
