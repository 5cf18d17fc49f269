/*
 * Task that names a payment file for deletion through access and account data, an order
 * identification and a file information object.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskPaymentFileDelete : TaskKernel
    {
        public TaskPaymentFileDelete() : base()
        {
            ClassName = "TaskPaymentFileDelete";
        }

        /// <summary>
        /// All four values are stored unchecked. Any that are null are left out of the JSON by
        /// CFConnector's null-ignoring settings, so the task may reach the library with fields
        /// missing.
        /// </summary>
        public TaskPaymentFileDelete(AccessDto access, AccountDto account, string orderIdentification, PaymentFileInformationDto fileInformation) : base()
        {
            ClassName = "TaskPaymentFileDelete";
            Access = access;
            Account = account;
            OrderIdentification = orderIdentification;
            FileInformation = fileInformation;
        }

        [JsonProperty("orderIdentification")]
        public string OrderIdentification { get; set; }

        [JsonProperty("fileInformation")]
        public PaymentFileInformationDto FileInformation { get; set; }

        /// <summary>
        /// The order identification is printed when it is not empty and the file information
        /// through its own ToString when it is set, each followed by three spaces.
        /// </summary>
        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (OrderIdentification != null && OrderIdentification.Length > 0)
            {
                s += OrderIdentification.ToString();
                s += "   ";
            }
            if (FileInformation != null)
            {
                s += FileInformation.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
