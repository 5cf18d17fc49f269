/*
 * A TaskKernel task that changes a PIN, carrying the new PIN as a JSON-mapped string.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskPinChange : TaskKernel
    {
        public TaskPinChange()
        {
            ClassName = "TaskPinChange";
        }

        /// <summary>
        /// Fills only Access, so NewPin must be assigned separately.
        /// </summary>
        public TaskPinChange(AccessDto access)
        {
            ClassName = "TaskPinChange";
            Access = access;
        }

        [JsonProperty("newPin")]
        public string NewPin { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            // Any non-empty PIN prints as exactly four asterisks, whatever its length. A null or
            // empty PIN adds nothing, so the text reveals only whether a PIN is set.
            if (NewPin != null && NewPin.Length > 0)
            {
                result += "****";
                result += "   ";
            }
            return result;
        }
    }
}
