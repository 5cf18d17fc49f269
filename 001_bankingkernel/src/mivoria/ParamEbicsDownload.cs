/*
 * Parameters for an EBICS download, adding a safety class string to the inherited ParamBase data.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class ParamEbicsDownload : ParamBase
    {
        public ParamEbicsDownload()
        {
            this.ClassName = "ParamEbicsDownload";
        }

        [JsonProperty("safetyClass")]
        public string SafetyClass {get;set;}

        /// <summary>
        /// Adds three spaces to ParamBase's text, then SafetyClass and three more spaces if it is
        /// non-empty.
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.SafetyClass != null && this.SafetyClass.Length > 0)
            {
                ret = ret + this.SafetyClass;
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
