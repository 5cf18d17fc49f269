/*
 * Credit-card statement result with no fields of its own; ToString is TaskResult's text plus three
 * spaces.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskResultCreditCardStatement : TaskResult
    {
        public TaskResultCreditCardStatement()
        {
            this.ClassName = "TaskResultCreditCardStatement";
        }

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            return ret;
        }
    }
}
