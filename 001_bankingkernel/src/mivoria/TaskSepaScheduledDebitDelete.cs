/*
 * Task object for deleting a scheduled SEPA debit. It pairs the inherited access data with the
 * debit to delete, held as a SepaScheduledDebitDto under the JSON key sepaScheduledDebit.
 */
using System;
using Newtonsoft.Json;
namespace mivoria {
    public class TaskSepaScheduledDebitDelete : TaskKernel {

        // Construktor
        public TaskSepaScheduledDebitDelete() {
            ClassName = "TaskSepaScheduledDebitDelete";
        }

        // Construktor
        /// <param name="access">Zugang</param>
        public TaskSepaScheduledDebitDelete(AccessDto access, SepaScheduledDebitDto sepaScheduledDebit) {
            ClassName = "TaskSepaScheduledDebitDelete";
            Access = access;
            // The debit object is stored as passed, with no null check. A null debit simply drops
            // out of ToString.
            SepaScheduledDebit = sepaScheduledDebit;
        }

        /*
         * SEPA- Basislastschriftdaten
         */
        [JsonProperty("sepaScheduledDebit")]
        public SepaScheduledDebitDto SepaScheduledDebit { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            string result = base.ToString();
            result += "   ";
            if(SepaScheduledDebit != null) {
                result += SepaScheduledDebit.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
