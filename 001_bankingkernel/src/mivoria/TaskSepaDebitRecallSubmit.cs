/*
 * A TaskKernel subtype pairing an access with a SepaDebitRecallDto, serialized under the
 * sepaDebitRecall key. ToString appends the recall's text when it is set.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskSepaDebitRecallSubmit : TaskKernel
    {
        public TaskSepaDebitRecallSubmit() { ClassName = "TaskSepaDebitRecallSubmit"; }

        /// <summary>
        /// Both arguments are stored as given. A null recall is accepted and simply left out of
        /// ToString.
        /// </summary>
        public TaskSepaDebitRecallSubmit(AccessDto access, SepaDebitRecallDto sepaDebitRecall)
        {
            ClassName = "TaskSepaDebitRecallSubmit"; Access = access;
            SepaDebitRecall = sepaDebitRecall;
        }

        [JsonProperty(PropertyName = "sepaDebitRecall")]
        public SepaDebitRecallDto SepaDebitRecall { get; set; }
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            if (SepaDebitRecall != null)
            {
                res += SepaDebitRecall.ToString();
                res += "   ";
            }
            return res;
        }
    }
}
