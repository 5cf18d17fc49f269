using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Task for communication protocol 2.2.10 BankingMessage to get credit card balance amount
    /// </summary>
    public class TaskCreditCardBalance : TaskKernel
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public TaskCreditCardBalance()
        {
            ClassName = "TaskCreditCardBalance";
        }

        /// <summary>
        /// constructor
        /// </summary>
        public TaskCreditCardBalance(AccessDto access, AccountDto account)
        {
            // Adds no fields of its own. Both arguments go to members inherited from TaskKernel,
            // and ClassName is set again because this constructor does not chain.
            ClassName = "TaskCreditCardBalance";
            Access = access;
            Account = account;
        }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // The result is always the base text plus three spaces.
            string retval = "";
            retval += base.ToString() + "   ";
            return retval;
        }
    }
}
