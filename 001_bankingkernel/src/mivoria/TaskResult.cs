/*
 * Base result of a task: an id, a status object and a list of result objects typed as DtoBase, all
 * mapped to JSON, with the list created empty so it is not null after construction.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResult : DtoBase
    {

        /// <summary>ResultDtos</summary>
        [JsonProperty("resultDtos")]
        public List<DtoBase> ResultDtos { get; set; } = new List<DtoBase>();


        /// <summary>Standard constructor</summary> 
		public TaskResult () : base()
        {
            // Subclass constructors run this first and then put their own class name in its place.
            ClassName = "TaskResult";
        }
	    


        /// <summary>TaskId</summary>
        [JsonProperty("taskId")]
        public string TaskId  { get; set; }


        /// <summary>Status</summary>
        [JsonProperty("status")]
        public StatusDto Status  { get; set; }



        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            string retVal = base.ToString();
            retVal += "   ";

            if(TaskId != null && TaskId.Length > 0)
            {
                retVal += TaskId.ToString();
                retVal += "   ";
            }
            // Status is appended through its own ToString when present; ResultDtos is never part
            // of the summary, whatever it holds.
            if (Status != null)
            {
                retVal += Status.ToString();
                retVal += "   ";
            }

            return retVal;
        }
        

	}
}
