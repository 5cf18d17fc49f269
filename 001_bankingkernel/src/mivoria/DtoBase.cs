/*
 * Root of these JSON transfer objects: the JsonSubtypes converter reads the "className" property
 * to choose which subclass to build, and ToString returns the empty string that subclasses extend.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    using JsonSubTypes;
    
    [JsonConverter(typeof(JsonSubtypes), "className")]
    public class DtoBase
    {
        [JsonProperty("className")]
        public string ClassName {get;set;}
        [JsonProperty("externalId")]
        public long ExternalId {get;set;}
        [JsonProperty("externalIdParent")]
        public long ExternalIdParent {get;set;}

        override public string ToString()
        {
            string ret = "";
            return ret;
        }
    }
}
