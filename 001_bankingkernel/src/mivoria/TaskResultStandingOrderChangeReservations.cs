/*
 * Result for standing-order change reservations. It adds only its className and three spaces after
 * the TaskResult text.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskResultStandingOrderChangeReservations : TaskResult
    {
        public TaskResultStandingOrderChangeReservations()
        {
            this.ClassName = "TaskResultStandingOrderChangeReservations";
        }

        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            return ret;
        }
    }
}
