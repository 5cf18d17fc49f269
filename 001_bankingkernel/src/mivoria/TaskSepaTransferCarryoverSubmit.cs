using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Task/SepaTransferCarryoverSubmit - Verarbeitung der Aufträge zur Einreichung einer individuellen SEPA-Überweisung nach bestehender Überweisungsvereinbarung</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TaskSepaTransferCarryoverSubmit : TaskKernel
    {
        public TaskSepaTransferCarryoverSubmit()
        {
            ClassName = "TaskSepaTransferCarryoverSubmit";
        }
        /**
         * <summary>Constructor for requested variables</summary>
         */
        public TaskSepaTransferCarryoverSubmit(AccessDto access, SepaTransferDto sepaTransfer)
        {
            ClassName = "TaskSepaTransferCarryoverSubmit";
            Access = access;
            SepaTransfer = sepaTransfer;
        }
        /// <summary>
        /// Declared as SepaTransferDto, so a subtype such as SepaScheduledTransferDto can be
        /// assigned. ToString then runs the override of the actual object.
        /// </summary>
        [JsonProperty("sepaTransfer")] public SepaTransferDto SepaTransfer { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (SepaTransfer != null) { r += SepaTransfer.ToString(); r += "   "; }
            return r;
        }

    }
}
