/*
 * Result of a SEPA scheduled-debit business change. Only the className discriminator and three
 * trailing spaces are added to TaskResult.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskResultSepaScheduledDebitBusinessChange : TaskResult
    {
        public TaskResultSepaScheduledDebitBusinessChange()
        {
            this.ClassName = "TaskResultSepaScheduledDebitBusinessChange";
        }

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            return ret;
        }
    }
}
