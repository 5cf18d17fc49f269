/*
 * A TaskResult subclass that adds no fields; it only sets its ClassName and appends three spaces
 * to the base ToString text.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultSepaStandingOrderSubmit : TaskResult
    {
        public TaskResultSepaStandingOrderSubmit()
        {
            ClassName = "TaskResultSepaStandingOrderSubmit";
        }

		public override String ToString()
		{
			String s = base.ToString();
			s += "   ";
			return s;
		}
    }
}
