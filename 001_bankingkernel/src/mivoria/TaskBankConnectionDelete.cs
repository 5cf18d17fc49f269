/*
 * Task object for deleting a bank connection. It adds no fields of its own and carries only the
 * access data held by its base type.
 */
using System;
using Newtonsoft.Json;
namespace mivoria {
    public class TaskBankConnectionDelete : TaskKernel {

        // Construktor
        public TaskBankConnectionDelete() {
            ClassName = "TaskBankConnectionDelete";
        }

        // Construktor
        /// <param name="access">Zugang</param>
        public TaskBankConnectionDelete(AccessDto access) {
            ClassName = "TaskBankConnectionDelete";
            // Access is the only value this constructor supplies beyond the class name.
            Access = access;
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
