/*
 * Credit-card statement-info result carrying only its className; its text is TaskResult's plus
 * three spaces.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskResultCreditCardStatementInfo : TaskResult
    {
        public TaskResultCreditCardStatementInfo()
        {
            this.ClassName = "TaskResultCreditCardStatementInfo";
        }

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            return ret;
        }
    }
}
