/*
 * Extends SepaTransferDto with scheduling data: an execution date, a SEPA descriptor, an order
 * identification and nullable change and delete permissions. ToString starts from the
 * SepaTransferDto text, then adds the date and the two strings when they are set.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Die SEPA-Terminüberweisung</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class SepaScheduledTransferDto : SepaTransferDto
    {
        public SepaScheduledTransferDto()
        {
            ClassName = "SepaScheduledTransferDto";
        }
        /**
         * <summary>Constructor for requested variables</summary>
         */
        public SepaScheduledTransferDto(AccountDto remitterAccount)
        {
            ClassName = "SepaScheduledTransferDto";
            // RemitterAccount is not declared here, so it comes from SepaTransferDto. This
            // constructor sets it and ClassName without calling the parameterless constructor.
            RemitterAccount = remitterAccount;
        }
        [JsonProperty("executionDate")] public DateTimeDto ExecutionDate { get; set; }
        [JsonProperty("sepaDescriptor")] public string SepaDescriptor { get; set; }
        [JsonProperty("orderIdentification")] public string OrderIdentification { get; set; }
        /// <summary>
        /// As Nullable&lt;bool&gt;, these flags stay null when a payload leaves the key out, which
        /// keeps "not given" apart from false. ToString does not print either flag.
        /// </summary>
        [JsonProperty("changeAllowed")] public Nullable<bool> ChangeAllowed { get; set; }
        [JsonProperty("deleteAllowed")] public Nullable<bool> DeleteAllowed { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (ExecutionDate != null) { r += ExecutionDate.ToString(); r += "   "; }
            if (SepaDescriptor != null && SepaDescriptor.Length > 0) { r += SepaDescriptor.ToString(); r += "   "; }
            if (OrderIdentification != null && OrderIdentification.Length > 0) { r += OrderIdentification.ToString(); r += "   "; }
            return r;
        }

    }
}
