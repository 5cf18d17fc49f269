/*
 * Result object for deleting a scheduled SEPA transfer. It adds no fields, so its text is the
 * TaskResult base text followed by three spaces.
 */
using System;
using Newtonsoft.Json;
namespace mivoria {
    public class TaskResultSepaScheduledTransferDelete : TaskResult {

        // Construktor
        public TaskResultSepaScheduledTransferDelete() {
            ClassName = "TaskResultSepaScheduledTransferDelete";
        }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            string result = base.ToString();
            result += "   ";
            return result;
        }
    }
}
