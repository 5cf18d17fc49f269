/*
 * Result type for a payment file inventory that adds no fields. Its text is the base text plus
 * three spaces.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultPaymentFileInventory : TaskResult
    {
        public TaskResultPaymentFileInventory() : base()
        {
            ClassName = "TaskResultPaymentFileInventory";
        }

        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            return s;
        }
    }
}
