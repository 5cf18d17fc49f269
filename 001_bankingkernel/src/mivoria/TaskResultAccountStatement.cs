/*
 * Result type for an account-statement task; it only sets its className and appends three spaces
 * to the TaskResult text.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskResultAccountStatement : TaskResult
    {
        public TaskResultAccountStatement()
        {
            this.ClassName = "TaskResultAccountStatement";
        }

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            return ret;
        }
    }
}
