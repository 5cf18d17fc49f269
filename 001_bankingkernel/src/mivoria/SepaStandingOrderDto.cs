/*
 * Standing-order record layered on SepaBaseDto. It adds schedule settings (monthly/weekly
 * indicator, period, execution day and dates), an order identification, permission flags, and
 * suspension settings with an optional deviating amount. Both constructors set the className
 * discriminator, and one also fills the inherited RemitterAccount. ToString appends the text and
 * nested fields to the SepaBaseDto text.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class SepaStandingOrderDto : SepaBaseDto
    {
        public SepaStandingOrderDto()
        {
            this.ClassName = "SepaStandingOrderDto";
        }

        /// <summary>
        /// Convenience for building a new order for a given remitter. All schedule fields keep
        /// their defaults (0, false or null) until set.
        /// </summary>
        public SepaStandingOrderDto(AccountDto remitterAccount)
        {
            this.ClassName = "SepaStandingOrderDto";
            this.RemitterAccount = remitterAccount;
        }

        [JsonProperty("monthlyOrWeekly")]
        public string MonthlyOrWeekly {get;set;}
        /// <summary>
        /// Period and ExecutionDay are plain longs, so an absent JSON value reads as 0 and cannot
        /// be told apart from an explicit 0.
        /// </summary>
        [JsonProperty("period")]
        public long Period {get;set;}
        [JsonProperty("executionDay")]
        public long ExecutionDay {get;set;}
        [JsonProperty("firstExecutionDate")]
        public DateTimeDto FirstExecutionDate {get;set;}
        [JsonProperty("lastExecutionDate")]
        public DateTimeDto LastExecutionDate {get;set;}
        [JsonProperty("executionDate")]
        public DateTimeDto ExecutionDate {get;set;}
        [JsonProperty("sepaDescriptor")]
        public string SepaDescriptor {get;set;}
        [JsonProperty("orderIdentification")]
        public string OrderIdentification {get;set;}
        /// <summary>
        /// The three permission flags are nullable, so null (not sent) stays distinct from false.
        /// SuspensionAnnually below is a plain bool and defaults to false.
        /// </summary>
        [JsonProperty("changeAllowed")]
        public bool? ChangeAllowed {get;set;}
        [JsonProperty("deleteAllowed")]
        public bool? DeleteAllowed {get;set;}
        [JsonProperty("suspendAllowed")]
        public bool? SuspendAllowed {get;set;}
        [JsonProperty("suspensionAnnually")]
        public bool SuspensionAnnually {get;set;}
        [JsonProperty("suspendFromDate")]
        public DateTimeDto SuspendFromDate {get;set;}
        [JsonProperty("suspendToDate")]
        public DateTimeDto SuspendToDate {get;set;}
        /// <summary>
        /// NumberOfSuspensions likewise reads as 0 when omitted, and it is not printed.
        /// </summary>
        [JsonProperty("numberOfSuspensions")]
        public long NumberOfSuspensions {get;set;}
        [JsonProperty("deviatingSuspensionAmount")]
        public AmountDto DeviatingSuspensionAmount {get;set;}

        /// <summary>
        /// Appends, after three spaces, the indicator, the three execution dates, SepaDescriptor,
        /// OrderIdentification, the two suspension dates and the deviating amount. Each appears
        /// only when present and is followed by three spaces. Period, ExecutionDay, the flags and
        /// NumberOfSuspensions are never printed.
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.MonthlyOrWeekly != null && this.MonthlyOrWeekly.Length > 0)
            {
                ret = ret + this.MonthlyOrWeekly;
                ret = ret + "   ";
            }
            if (this.FirstExecutionDate != null)
            {
                ret = ret + this.FirstExecutionDate.ToString();
                ret = ret + "   ";
            }
            if (this.LastExecutionDate != null)
            {
                ret = ret + this.LastExecutionDate.ToString();
                ret = ret + "   ";
            }
            if (this.ExecutionDate != null)
            {
                ret = ret + this.ExecutionDate.ToString();
                ret = ret + "   ";
            }
            if (this.SepaDescriptor != null && this.SepaDescriptor.Length > 0)
            {
                ret = ret + this.SepaDescriptor;
                ret = ret + "   ";
            }
            if (this.OrderIdentification != null && this.OrderIdentification.Length > 0)
            {
                ret = ret + this.OrderIdentification;
                ret = ret + "   ";
            }
            if (this.SuspendFromDate != null)
            {
                ret = ret + this.SuspendFromDate.ToString();
                ret = ret + "   ";
            }
            if (this.SuspendToDate != null)
            {
                ret = ret + this.SuspendToDate.ToString();
                ret = ret + "   ";
            }
            if (this.DeviatingSuspensionAmount != null)
            {
                ret = ret + this.DeviatingSuspensionAmount.ToString();
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
