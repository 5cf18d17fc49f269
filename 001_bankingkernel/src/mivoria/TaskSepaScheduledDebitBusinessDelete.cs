/*
 * A task on top of TaskKernel that carries one SEPA scheduled debit next to the inherited access
 * data.
 */
namespace mivoria
{
    public class TaskSepaScheduledDebitBusinessDelete : TaskKernel
    {
        public TaskSepaScheduledDebitBusinessDelete()
        {
            ClassName = "TaskSepaScheduledDebitBusinessDelete";
        }

        /// <summary>
        /// Sets Access but not Account, so Account stays null and TaskKernel.ToString omits it.
        /// ClassName is assigned after the base default constructor has set it to "TaskKernel".
        /// </summary>
        public TaskSepaScheduledDebitBusinessDelete(AccessDto access, SepaScheduledDebitDto sepaScheduledDebit)
        {
            ClassName = "TaskSepaScheduledDebitBusinessDelete";
            Access = access;
            SepaScheduledDebit = sepaScheduledDebit;
        }

        [Newtonsoft.Json.JsonProperty("sepaScheduledDebit")]
        public SepaScheduledDebitDto SepaScheduledDebit { get; set; }

        /// <summary>
        /// Appends the debit, through its own ToString, after the kernel's text, and only when it
        /// is non-null.
        /// </summary>
        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            if (SepaScheduledDebit != null)
            {
                outtext += SepaScheduledDebit;
                outtext += "   ";
            }
            return outtext;
        }
    }
}
