/*
 * A TaskKernel request to change a bank connection. It carries the inherited Access plus the
 * BankConnectionDto to apply. The two-argument constructor fills both and sets ClassName, and
 * ToString appends the connection text when it is set.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Ändern einer Bankverbindung</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TaskBankConnectionChange : TaskKernel
    {
        public TaskBankConnectionChange()
        {
            ClassName = "TaskBankConnectionChange";
        }
        /**
         * <summary>Constructor for requested variables</summary>
         */
        public TaskBankConnectionChange(AccessDto access, BankConnectionDto bankConnection)
        {
            ClassName = "TaskBankConnectionChange";
            Access = access;
            // Access is inherited from TaskKernel. Neither argument is checked for null here.
            BankConnection = bankConnection;
        }
        [JsonProperty("bankConnection")] public BankConnectionDto BankConnection { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (BankConnection != null) { r += BankConnection.ToString(); r += "   "; }
            return r;
        }

    }
}
