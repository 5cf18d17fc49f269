using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Task for communication protocol 2.2.10 BankingMessage to get account information
    /// </summary>
    public class TaskAccountInformation : TaskKernel
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public TaskAccountInformation()
        {
            ClassName = "TaskAccountInformation";
        }

        /// <summary>
        /// constructor
        /// </summary>
        public TaskAccountInformation(AccessDto access, AccountDto account)
        {
            // Access and Account are inherited from TaskKernel. AllAccounts stays false unless it
            // is set after construction.
            ClassName = "TaskAccountInformation";
            Access = access;
            Account = account;
        }

        /// <summary>
        /// all accounts
        /// </summary>
        [JsonProperty(PropertyName="allAccounts")]
        public bool AllAccounts { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // AllAccounts is not printed, so the result is always the base text plus three spaces.
            string retval = "";
            retval += base.ToString() + "   ";
            return retval;
        }
    }
}
