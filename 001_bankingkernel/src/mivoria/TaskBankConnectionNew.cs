/*
 * Task that carries access data, inherited from TaskKernel, together with a bank connection
 * object.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskBankConnectionNew : TaskKernel
    {
        public TaskBankConnectionNew() : base()
        {
            ClassName = "TaskBankConnectionNew";
        }

        /// <summary>
        /// Either argument may be null. With the settings CFConnector serializes tasks with, which
        /// ignore null values, a null bank connection is simply left out of the JSON.
        /// </summary>
        public TaskBankConnectionNew(AccessDto access, BankConnectionDto bankConnection) : base()
        {
            ClassName = "TaskBankConnectionNew";
            Access = access;
            BankConnection = bankConnection;
        }

        [JsonProperty("bankConnection")]
        public BankConnectionDto BankConnection { get; set; }

        /// <summary>
        /// The connection's own text is appended only when it is set.
        /// </summary>
        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (BankConnection != null)
            {
                s += BankConnection.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
