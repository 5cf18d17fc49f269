/*
 * One status-protocol entry: a response code and text tied to a referenced dialog, message number,
 * segment and data element, with a timestamp and a list of response parameters.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    
    public class StatusProtocolDto : DtoBase
    {
        /// <summary>
        /// Empty by default and left out of ToString, so parameters are visible only through the
        /// JSON or direct access.
        /// </summary>
        [JsonProperty("responseMessageParameters")]
        public List<string> ResponseMessageParameters {get;set;} = new List<string>();

        public StatusProtocolDto()
        {
            this.ClassName = "StatusProtocolDto";
        }

        [JsonProperty("referenceMessageDialogId")]
        public string ReferenceMessageDialogId {get;set;}
        [JsonProperty("referenceMessageNumber")]
        public long ReferenceMessageNumber {get;set;}
        [JsonProperty("referenceSegment")]
        public long ReferenceSegment {get;set;}
        [JsonProperty("dateTime")]
        public DateTimeDto DateTime {get;set;}
        /// <summary>
        /// A long that defaults to 0 when the JSON omits it.
        /// </summary>
        [JsonProperty("responseCode")]
        public long ResponseCode {get;set;}
        [JsonProperty("referenceDataElement")]
        public string ReferenceDataElement {get;set;}
        [JsonProperty("responseText")]
        public string ResponseText {get;set;}

        /// <summary>
        /// Numeric fields are left out. A record with ReferenceMessageDialogId "d1" and
        /// ResponseText "ok" yields "   d1   ok   ".
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.ReferenceMessageDialogId != null && this.ReferenceMessageDialogId.Length > 0)
            {
                ret = ret + this.ReferenceMessageDialogId;
                ret = ret + "   ";
            }
            if (this.DateTime != null)
            {
                ret = ret + this.DateTime.ToString();
                ret = ret + "   ";
            }
            if (this.ReferenceDataElement != null && this.ReferenceDataElement.Length > 0)
            {
                ret = ret + this.ReferenceDataElement;
                ret = ret + "   ";
            }
            if (this.ResponseText != null && this.ResponseText.Length > 0)
            {
                ret = ret + this.ResponseText;
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
