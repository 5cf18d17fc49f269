/*
 * Task object that asks for the scheduled SEPA transfers of one account. It carries a date range
 * in FromDate and ToDate, as DateTimeDto values, which the constructor leaves unset.
 */
using System;
using Newtonsoft.Json;
namespace mivoria {
    public class TaskSepaScheduledTransferInventory : TaskKernel {

        // Construktor
        public TaskSepaScheduledTransferInventory() {
            ClassName = "TaskSepaScheduledTransferInventory";
        }

        // Construktor
        /// <param name="access">Zugang</param>
        public TaskSepaScheduledTransferInventory(AccessDto access, AccountDto account) {
            ClassName = "TaskSepaScheduledTransferInventory";
            Access = access;
            // Account is not declared here; it comes from the base type. The date range has to be
            // assigned separately after construction.
            Account = account;
        }

        /*
         * Startdatum Abfragezeitraum
         */
        [JsonProperty("fromDate")]
        public DateTimeDto FromDate { get; set; }

        /*
         * Enddatum Abfragezeitraum
         */
        [JsonProperty("toDate")]
        public DateTimeDto ToDate { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            string result = base.ToString();
            result += "   ";
            // Either date may be null on its own, so the output can show a start without an end or
            // the reverse.
            if(FromDate != null) {
                result += FromDate.ToString();
                result += "   ";
            }
            if(ToDate != null) {
                result += ToDate.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
