using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Task for changing a SEPA Direct Debit business transaction
    /// </summary>
    public class TaskSepaScheduledDebitBusinessChange : TaskKernel
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public TaskSepaScheduledDebitBusinessChange()
        {
            ClassName = "TaskSepaScheduledDebitBusinessChange";
        }

        /// <summary>
        /// constructor
        /// </summary>
        public TaskSepaScheduledDebitBusinessChange(AccessDto access, SepaScheduledDebitDto sepaScheduledDebit)
        {
            // This constructor does not chain to the parameterless one, so it sets ClassName
            // itself. Access is inherited from TaskKernel.
            ClassName = "TaskSepaScheduledDebitBusinessChange";
            Access = access;
            SepaScheduledDebit = sepaScheduledDebit;
        }

        /// <summary>
        /// SEPA direct debit with changes
        /// </summary>
        [JsonProperty(PropertyName="sepaScheduledDebit")]
        public SepaScheduledDebitDto SepaScheduledDebit { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            string retval = "";
            retval += base.ToString() + "   ";
            // The debit is appended through its own ToString and skipped when null.
            if (SepaScheduledDebit != null)
            {
                retval += SepaScheduledDebit.ToString() + "   ";
            }
            return retval;
        }
    }
}
