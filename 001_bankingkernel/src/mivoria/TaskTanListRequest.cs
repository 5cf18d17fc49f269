/*
 * A TaskKernel subclass that adds NumberOfTansPerList to the JSON. The access constructor fills
 * the inherited Access, and ToString appends only three spaces, leaving the count out.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskTanListRequest : TaskKernel
    {
        public TaskTanListRequest()
        {
            ClassName = "TaskTanListRequest";
        }

        public TaskTanListRequest(AccessDto access)
        {
            ClassName = "TaskTanListRequest";
            Access = access;
        }

		[JsonProperty("numberOfTansPerList")]
		public long NumberOfTansPerList { get; set; }

		public override String ToString()
		{
			String s = base.ToString();
			s += "   ";
			return s;
		}
    }
}
