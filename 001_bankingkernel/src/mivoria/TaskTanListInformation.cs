/*
 * A TaskKernel task that requests TAN list information, optionally bounded by a from date and a to
 * date.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskTanListInformation : TaskKernel
    {
        public TaskTanListInformation()
        {
            ClassName = "TaskTanListInformation";
        }

        /// <summary>
        /// Fills only Access and leaves both dates null; they are set afterwards when a range is
        /// wanted.
        /// </summary>
        public TaskTanListInformation(AccessDto access)
        {
            ClassName = "TaskTanListInformation";
            Access = access;
        }

        [JsonProperty("fromDate")]
        public DateTimeDto FromDate { get; set; }

        [JsonProperty("toDate")]
        public DateTimeDto ToDate { get; set; }

        /// <summary>
        /// Each date is printed only when set. A range with one bound shows a single date, with
        /// nothing to say which bound it is.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (FromDate != null)
            {
                result += FromDate.ToString();
                result += "   ";
            }

            if (ToDate != null)
            {
                result += ToDate.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
