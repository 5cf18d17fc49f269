/*
 * Key/value string pair whose Attributes list holds further pairs of the same type, so pairs can
 * form a tree.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    
    public class EbicsKeyValuePairDto : DtoBase
    {
        /// <summary>
        /// Initialized to an empty list so code can add children without a null check. ToString
        /// ignores this list, so nested pairs never appear in the text.
        /// </summary>
        [JsonProperty("attributes")]
        public List<EbicsKeyValuePairDto> Attributes {get;set;} = new List<EbicsKeyValuePairDto>();

        public EbicsKeyValuePairDto()
        {
            this.ClassName = "EbicsKeyValuePairDto";
        }

        public EbicsKeyValuePairDto(string key, string value)
        {
            this.ClassName = "EbicsKeyValuePairDto";
            this.Key = key;
            this.Value = value;
        }

        [JsonProperty("key")]
        public string Key {get;set;}
        [JsonProperty("value")]
        public string Value {get;set;}

        /// <summary>
        /// Key "k" with Value "v" gives "   k   v   ".
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.Key != null && this.Key.Length > 0)
            {
                ret = ret + this.Key;
                ret = ret + "   ";
            }
            if (this.Value != null && this.Value.Length > 0)
            {
                ret = ret + this.Value;
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
