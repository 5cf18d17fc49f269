/*
 * SEPA scheduled-debit submission result holding only its className; its text is TaskResult's plus
 * three spaces.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskResultSepaScheduledDebitSubmit : TaskResult
    {
        public TaskResultSepaScheduledDebitSubmit()
        {
            this.ClassName = "TaskResultSepaScheduledDebitSubmit";
        }

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            return ret;
        }
    }
}
