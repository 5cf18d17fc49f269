using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Task/StatusProtocol - Die Aktion "Status- und Protokollabfrage" zur Abfrage von Aufträgen, die vom Access übermittelt und bearbeitet wurden, dient einen Überblick über den aktuellen Verarbeitungsstatus der zuvor eingereichten Aufträge zu erhalten.</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TaskStatusProtocol : TaskKernel
    {
        public TaskStatusProtocol()
        {
            ClassName = "TaskStatusProtocol";
        }
        /**
         * <summary>Constructor for requested variables</summary>
         */
        public TaskStatusProtocol(AccessDto access)
        {
            ClassName = "TaskStatusProtocol";
            Access = access;
        }
        [JsonProperty("fromDate")] public DateTimeDto FromDate { get; set; }
        [JsonProperty("toDate")] public DateTimeDto ToDate { get; set; }
        /// <summary>
        /// This is a plain bool, so a missing key reads as false; ToString never prints it.
        /// </summary>
        [JsonProperty("pagingActive")] public bool PagingActive { get; set; }

        /// <summary>
        /// A null date is skipped, so a single printed date does not show whether it is the lower
        /// or the upper bound.
        /// </summary>
        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (FromDate != null) { r += FromDate.ToString(); r += "   "; }
            if (ToDate != null) { r += ToDate.ToString(); r += "   "; }
            return r;
        }

    }
}
