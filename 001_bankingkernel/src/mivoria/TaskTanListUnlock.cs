using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'TaskTanListUnlock'
     * It contains explanations for every property of the DTO
     */
    public class TaskTanListUnlock : TaskKernel
    {
        public TaskTanListUnlock()
        {
            this.ClassName = "TaskTanListUnlock";
        }

        /// <summary>
        /// Sets only ClassName and Access; Tan and TanListNumber stay null until assigned.
        /// </summary>
        public TaskTanListUnlock(AccessDto access)
        {
            this.ClassName = "TaskTanListUnlock";
            this.Access = access;
        }

        //Alphanumeric, length: 1-10, nullable: false
        //TAN
        [JsonProperty("tan")]
        public string Tan { get; set; }

        //Alphanumeric, length: 1-10, nullable: false
        //Tan_List_Unlock
        [JsonProperty("tanListNumber")]
        public string TanListNumber { get; set; }



        /// <summary>
        /// Tan and TanListNumber are written in that order after the base text, each skipped when
        /// null or empty. Example: base "B", Tan empty, TanListNumber "7" gives "B   7   ".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (Tan != null && Tan.Length > 0)
            {
                result += ((object)Tan).ToString();
                result += "   ";
            }
            if (TanListNumber != null && TanListNumber.Length > 0)
            {
                result += ((object)TanListNumber).ToString();
                result += "   ";
            }
            return result;
        }
    }
}
