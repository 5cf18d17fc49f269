/*
 * A TaskKernel subtype that pairs an access with a CollectiveSepaDebitDto and a
 * SingleBookingWanted flag for JSON transfer.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskCollectiveSepaDebitBusinessSubmit : TaskKernel
    {
        public TaskCollectiveSepaDebitBusinessSubmit() { ClassName = "TaskCollectiveSepaDebitBusinessSubmit"; }

        /// <summary>
        /// SingleBookingWanted is not a constructor argument. It stays false unless it is set
        /// afterwards.
        /// </summary>
        public TaskCollectiveSepaDebitBusinessSubmit(AccessDto access, CollectiveSepaDebitDto collectiveSepaDebit)
        {
            ClassName = "TaskCollectiveSepaDebitBusinessSubmit"; Access = access;
            CollectiveSepaDebit = collectiveSepaDebit;
        }

        [JsonProperty(PropertyName = "collectiveSepaDebit")]
        public CollectiveSepaDebitDto CollectiveSepaDebit { get; set; }

        [JsonProperty(PropertyName = "singleBookingWanted")]
        public bool SingleBookingWanted { get; set; }
        /// <summary>
        /// Appends the debit's own text when present. The flag is not printed.
        /// </summary>
        public override string ToString()
        {
            string res = base.ToString();
            res += "   ";
            if (CollectiveSepaDebit != null)
            {
                res += CollectiveSepaDebit.ToString();
                res += "   ";
            }
            return res;
        }
    }
}
