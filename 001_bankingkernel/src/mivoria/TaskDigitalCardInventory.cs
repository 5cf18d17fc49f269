using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'TaskDigitalCardInventory'
     * It contains explanations for every property of the DTO
     */
    public class TaskDigitalCardInventory : TaskKernel
    {
        /// <summary>
        /// This constructor leaves every property null; only ClassName is set.
        /// </summary>
        public TaskDigitalCardInventory()
        {
            this.ClassName = "TaskDigitalCardInventory";
        }

        /// <summary>
        /// Stores ClassName and the three given values as passed, with no length or null checks.
        /// ProcessIndicator and DeviceCheckToken stay null until assigned separately.
        /// </summary>
        public TaskDigitalCardInventory(AccessDto access,
                            string indicatorCardType,
                            string appId)
        {
            this.ClassName = "TaskDigitalCardInventory";
            Access = access;
            IndicatorCardType = indicatorCardType;
            AppId = appId;
        }

        //In the ssi mode processIndicator should not being send.
        //Indicator for the cardtype, that should be selected
        //Alphanumeric, length: 1-2, nullable: false
        //IndicatorCardType
        [JsonProperty("indicatorCardType")]
        public string IndicatorCardType { get; set; }

        //Unique ids of appication, that has to be selected
        //Alphanumeric, length: 1-20, nullable: false
        //AppId
        [JsonProperty("appId")]
        public string AppId { get; set; }

        //Indicates if somewhat is needed to be done
        //Alphanumeric, validvalue: chipidvalid, completioncheckrequired, nodatacompletionallowed, dataetfmissing, hcisrequired, hcisallowed, applicationdata, outstandingpin, offline
        //ProcessIndicator
        [JsonProperty("processIndicator")]
        public string ProcessIndicator { get; set; }

        //DeviceCheckToken to check the device
        //Alphanumeric, length: 1-2048, nullable: false
        //DeviceCheckToken
        [JsonProperty("deviceCheckToken")]
        public string DeviceCheckToken { get; set; }



        /// <summary>
        /// All four string properties are written in declaration order, each followed by three
        /// spaces and skipped when null or empty. Example: base "B" with only AppId "A" gives "B
        /// A   ".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (IndicatorCardType != null && IndicatorCardType.Length > 0)
            {
                result += ((object)IndicatorCardType).ToString();
                result += "   ";
            }
            if (AppId != null && AppId.Length > 0)
            {
                result += ((object)AppId).ToString();
                result += "   ";
            }
            if (ProcessIndicator != null && ProcessIndicator.Length > 0)
            {
                result += ((object)ProcessIndicator).ToString();
                result += "   ";
            }
            if (DeviceCheckToken != null && DeviceCheckToken.Length > 0)
            {
                result += ((object)DeviceCheckToken).ToString();
                result += "   ";
            }
            return result;
        }
    }
}
