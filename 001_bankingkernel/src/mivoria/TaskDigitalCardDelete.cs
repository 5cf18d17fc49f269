/*
 * Task to delete a digital card. Besides the inherited access it carries a card-type indicator and
 * four string identifiers: Sir, TokenId, AppId and CloudId.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskDigitalCardDelete : TaskKernel
    {
        public TaskDigitalCardDelete()
        {
            this.ClassName = "TaskDigitalCardDelete";
        }

        /// <summary>
        /// Takes no AccountDto, so the inherited Account is not set here; the four identifiers also
        /// start null.
        /// </summary>
        public TaskDigitalCardDelete(AccessDto access, string indicatorCardType)
        {
            this.ClassName = "TaskDigitalCardDelete";
            this.Access = access;
            this.IndicatorCardType = indicatorCardType;
        }

        [JsonProperty("sir")]
        public string Sir {get;set;}
        [JsonProperty("tokenId")]
        public string TokenId {get;set;}
        [JsonProperty("indicatorCardType")]
        public string IndicatorCardType {get;set;}
        [JsonProperty("appId")]
        public string AppId {get;set;}
        [JsonProperty("cloudId")]
        public string CloudId {get;set;}

        /// <summary>
        /// Every field here is a string. The method adds Sir, TokenId, IndicatorCardType, AppId and
        /// CloudId in that order, each only if non-empty and followed by three spaces, to the
        /// TaskKernel text.
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.Sir != null && this.Sir.Length > 0)
            {
                ret = ret + this.Sir;
                ret = ret + "   ";
            }
            if (this.TokenId != null && this.TokenId.Length > 0)
            {
                ret = ret + this.TokenId;
                ret = ret + "   ";
            }
            if (this.IndicatorCardType != null && this.IndicatorCardType.Length > 0)
            {
                ret = ret + this.IndicatorCardType;
                ret = ret + "   ";
            }
            if (this.AppId != null && this.AppId.Length > 0)
            {
                ret = ret + this.AppId;
                ret = ret + "   ";
            }
            if (this.CloudId != null && this.CloudId.Length > 0)
            {
                ret = ret + this.CloudId;
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
