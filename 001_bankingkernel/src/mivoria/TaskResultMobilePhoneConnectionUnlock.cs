/*
 * Result of a mobile phone connection unlock. It sets its className and appends three spaces to
 * the TaskResult text.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskResultMobilePhoneConnectionUnlock : TaskResult
    {
        public TaskResultMobilePhoneConnectionUnlock()
        {
            this.ClassName = "TaskResultMobilePhoneConnectionUnlock";
        }

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            return ret;
        }
    }
}
