/*
 * A TaskKernel task that submits a SEPA scheduled debit, wrapping a JSON-mapped
 * SepaScheduledDebitDto payload alongside the inherited access data.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskSepaScheduledDebitSubmit : TaskKernel
    {
        public TaskSepaScheduledDebitSubmit()
        {
            ClassName = "TaskSepaScheduledDebitSubmit";
        }

        /// <summary>
        /// Assigns the inherited Access and the payload. ClassName is set here separately, not
        /// through the parameterless constructor.
        /// </summary>
        public TaskSepaScheduledDebitSubmit(AccessDto access, SepaScheduledDebitDto sepaScheduledDebit)
        {
            ClassName = "TaskSepaScheduledDebitSubmit";
            Access = access;
            SepaScheduledDebit = sepaScheduledDebit;
        }

        [JsonProperty("sepaScheduledDebit")]
        public SepaScheduledDebitDto SepaScheduledDebit { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            // The payload is appended through its own ToString and skipped when null.
            if (SepaScheduledDebit != null)
            {
                result += SepaScheduledDebit.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
