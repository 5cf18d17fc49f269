/*
 * A task result type with no fields of its own; it sets ClassName and its string form is the base
 * text plus three spaces.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskResultSepaDebitRecallInventory : TaskResult
    {
        public TaskResultSepaDebitRecallInventory()
        {
            this.ClassName = "TaskResultSepaDebitRecallInventory";
        }

        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            return s;
        }
    }
}
