/*
 * A task on top of TaskKernel that carries one SEPA standing order next to the inherited access
 * data.
 */
namespace mivoria
{
    public class TaskSepaStandingOrderDelete : TaskKernel
    {
        public TaskSepaStandingOrderDelete()
        {
            ClassName = "TaskSepaStandingOrderDelete";
        }

        /// <summary>
        /// Leaves Account null, so the kernel's ToString skips it. The ClassName assigned here
        /// overwrites "TaskKernel" from the base default constructor.
        /// </summary>
        public TaskSepaStandingOrderDelete(AccessDto access, SepaStandingOrderDto sepaStandingOrder)
        {
            ClassName = "TaskSepaStandingOrderDelete";
            Access = access;
            SepaStandingOrder = sepaStandingOrder;
        }

        [Newtonsoft.Json.JsonProperty("sepaStandingOrder")]
        public SepaStandingOrderDto SepaStandingOrder { get; set; }

        /// <summary>
        /// Appends the standing order, through its own ToString, only when it is non-null.
        /// </summary>
        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            if (SepaStandingOrder != null)
            {
                outtext += SepaStandingOrder;
                outtext += "   ";
            }
            return outtext;
        }
    }
}
