/*
 * A TaskKernel task that locks a TAN list named by a JSON-mapped list number.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskTanListLock : TaskKernel
    {
        public TaskTanListLock()
        {
            ClassName = "TaskTanListLock";
        }

        /// <summary>
        /// Fills only Access, so TanListNumber stays null until assigned.
        /// </summary>
        public TaskTanListLock(AccessDto access)
        {
            ClassName = "TaskTanListLock";
            Access = access;
        }

        [JsonProperty("tanListNumber")]
        public string TanListNumber { get; set; }

        /// <summary>
        /// The list number is appended only when non-empty; otherwise the result is the base text
        /// plus three spaces.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (TanListNumber != null && TanListNumber.Length > 0)
            {
                result += TanListNumber;
                result += "   ";
            }
            return result;
        }
    }
}
