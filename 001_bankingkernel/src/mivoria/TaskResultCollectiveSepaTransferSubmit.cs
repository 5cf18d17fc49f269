/*
 * Result type for a collective SEPA transfer submission, adding only its className and three
 * spaces after the TaskResult text.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskResultCollectiveSepaTransferSubmit : TaskResult
    {
        public TaskResultCollectiveSepaTransferSubmit()
        {
            this.ClassName = "TaskResultCollectiveSepaTransferSubmit";
        }

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            return ret;
        }
    }
}
