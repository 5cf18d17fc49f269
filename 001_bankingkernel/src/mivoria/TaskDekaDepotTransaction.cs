/*
 * Depot-transaction task on TaskKernel. It takes access and account from the base and adds filters
 * by sales types, ISIN, a date period and an automatic-redeployment string.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    
    public class TaskDekaDepotTransaction : TaskKernel
    {
        /// <summary>
        /// Sales-type filter list, empty by default and not included in ToString.
        /// </summary>
        [JsonProperty("salesTypes")]
        public List<string> SalesTypes {get;set;} = new List<string>();

        public TaskDekaDepotTransaction()
        {
            this.ClassName = "TaskDekaDepotTransaction";
        }

        /// <summary>
        /// Sets only access and account; every filter starts empty or null.
        /// </summary>
        public TaskDekaDepotTransaction(AccessDto access, AccountDto account)
        {
            this.ClassName = "TaskDekaDepotTransaction";
            this.Access = access;
            this.Account = account;
        }

        [JsonProperty("isin")]
        public string Isin {get;set;}
        /// <summary>
        /// Either period bound may be null, and ToString then skips it.
        /// </summary>
        [JsonProperty("periodFromDate")]
        public DateTimeDto PeriodFromDate {get;set;}
        [JsonProperty("periodToDate")]
        public DateTimeDto PeriodToDate {get;set;}
        [JsonProperty("filterAutomaticRedeployment")]
        public string FilterAutomaticRedeployment {get;set;}

        /// <summary>
        /// After the TaskKernel text and three spaces, appends ISIN, both period bounds and the
        /// redeployment filter in that order, skipping null or empty ones, with three spaces after
        /// each.
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.Isin != null && this.Isin.Length > 0)
            {
                ret = ret + this.Isin;
                ret = ret + "   ";
            }
            if (this.PeriodFromDate != null)
            {
                ret = ret + this.PeriodFromDate.ToString();
                ret = ret + "   ";
            }
            if (this.PeriodToDate != null)
            {
                ret = ret + this.PeriodToDate.ToString();
                ret = ret + "   ";
            }
            if (this.FilterAutomaticRedeployment != null && this.FilterAutomaticRedeployment.Length > 0)
            {
                ret = ret + this.FilterAutomaticRedeployment;
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
