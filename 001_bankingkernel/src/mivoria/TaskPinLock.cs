/*
 * A TaskKernel subclass with no fields of its own; the access constructor also sets the inherited
 * Access, and ToString just appends three spaces to the base text.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskPinLock : TaskKernel
    {
        public TaskPinLock()
        {
            ClassName = "TaskPinLock";
        }

        public TaskPinLock(AccessDto access)
        {
            ClassName = "TaskPinLock";
            Access = access;
        }

		public override String ToString()
		{
			String s = base.ToString();
			s += "   ";
			return s;
		}
    }
}
