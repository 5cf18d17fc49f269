/*
 * PIN-lock result with no fields of its own; ToString adds three spaces to TaskResult's.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskResultPinLock : TaskResult
    {
        public TaskResultPinLock()
        {
            this.ClassName = "TaskResultPinLock";
        }

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            return ret;
        }
    }
}
