/*
 * Result object for a submitted SEPA transfer. Beyond TaskResult, it adds only its class name and
 * a trailing three-space separator in ToString.
 */
using System;
using Newtonsoft.Json;
namespace mivoria {
    public class TaskResultSepaTransferSubmit : TaskResult {

        // Construktor
        public TaskResultSepaTransferSubmit() {
            ClassName = "TaskResultSepaTransferSubmit";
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
