/*
 * A task record with a JSON-mapped "taskId"; its ToString adds the identifier, padded with spaces,
 * after the base text.
 */
using System;
using mivoria;
using Newtonsoft.Json;
namespace pelratix
{
    public class Task : DtoBase
    {
        public Task() { ClassName = "Task";}

        [JsonProperty("taskId")]
        public string TaskId { get; set; }

    public override String ToString()
        {
            string s = base.ToString();
            s += "   ";
            // A null or empty TaskId adds nothing, leaving the base text plus three spaces.
            if (TaskId != null && TaskId.Length > 0) {
                s += TaskId.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
