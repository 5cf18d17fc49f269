/*
 * Describes a request to submit a payment file. It holds the order identification and a
 * PaymentFileInformationDto, next to the Access and Account inherited from TaskKernel. The
 * four-argument constructor sets all four and ClassName. ToString adds the order identification
 * when it is non-empty and the file information when it is not null.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Einreichen der im Request mitgesendeten Zahlungsdatei</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TaskPaymentFileRelease : TaskKernel
    {
        public TaskPaymentFileRelease()
        {
            ClassName = "TaskPaymentFileRelease";
        }
        /**
         * <summary>Constructor for requested variables</summary>
         */
        public TaskPaymentFileRelease(AccessDto access, AccountDto account, string orderIdentification, PaymentFileInformationDto fileInformation)
        {
            ClassName = "TaskPaymentFileRelease";
            Access = access;
            // Account is not declared in this class, so it comes from TaskKernel. The constructor
            // stores every argument as given, without checks.
            Account = account;
            OrderIdentification = orderIdentification;
            FileInformation = fileInformation;
        }
        [JsonProperty("orderIdentification")] public string OrderIdentification { get; set; }
        [JsonProperty("fileInformation")] public PaymentFileInformationDto FileInformation { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (OrderIdentification != null && OrderIdentification.Length > 0) { r += OrderIdentification.ToString(); r += "   "; }
            if (FileInformation != null) { r += FileInformation.ToString(); r += "   "; }
            return r;
        }

    }
}
