/*
 * Base task type on top of pelratix.Task, carrying an access object and an account, both mapped to
 * JSON by Newtonsoft.Json.
 */
namespace mivoria
{
    public class TaskKernel : pelratix.Task
    {
        public TaskKernel()
        {
            ClassName = "TaskKernel";
        }

        /// <summary>
        /// The derived tasks shown do not chain to this constructor. They run the default one and
        /// then assign their own fields.
        /// </summary>
        public TaskKernel(AccessDto access, AccountDto account)
        {
            ClassName = "TaskKernel";
            Access = access;
            Account = account;
        }

        [Newtonsoft.Json.JsonProperty("access")]
        public AccessDto Access { get; set; }

        [Newtonsoft.Json.JsonProperty("account")]
        public AccountDto Account { get; set; }

        /// <summary>
        /// Adds Access and then Account, each through its own ToString and only when non-null,
        /// after the base text and three spaces. The derived tasks start their ToString from this
        /// result.
        /// </summary>
        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            if (Access != null)
            {
                outtext += Access;
                outtext += "   ";
            }
            if (Account != null)
            {
                outtext += Account;
                outtext += "   ";
            }
            return outtext;
        }
    }
}
