/*
 * Subclass of TaskKernel that adds an AllAccounts flag. Both constructors first run the TaskKernel
 * default constructor, so the ClassName set here replaces "TaskKernel". ToString adds three spaces
 * to the base text and leaves the flag out.
 */
using System;

namespace mivoria
{
    public class TaskBalance : TaskKernel
    {
        public TaskBalance()
        {
            ClassName = "TaskBalance";
        }

        public TaskBalance(AccessDto access, AccountDto account)
        {
            ClassName = "TaskBalance";
            Access = access;
            Account = account;
        }

        [Newtonsoft.Json.JsonProperty("allAccounts")]
        public Boolean AllAccounts { get; set; }

        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            return outtext;
        }
    }
}
