/*
 * Result of synchronizing a TAN generator; only the className and three extra spaces differ from
 * TaskResult.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskResultTanGeneratorSynchronize : TaskResult
    {
        public TaskResultTanGeneratorSynchronize()
        {
            this.ClassName = "TaskResultTanGeneratorSynchronize";
        }

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            return ret;
        }
    }
}
