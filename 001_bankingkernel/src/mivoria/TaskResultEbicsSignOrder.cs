/*
 * Result type for signing an EBICS order that adds no fields. Its text is the base text plus three
 * spaces.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultEbicsSignOrder : TaskResult
    {
        public TaskResultEbicsSignOrder() : base()
        {
            ClassName = "TaskResultEbicsSignOrder";
        }

        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            return s;
        }
    }
}
