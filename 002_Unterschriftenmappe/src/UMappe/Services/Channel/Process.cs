/*
 * One entry in a NEO block's processes list. Each field carries both DataMember and JsonProperty
 * with the same key, so Json.NET maps these names even though the class has no DataContract
 * attribute.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace UMappe.Services.Channel
{
    public class Process
    {
        [DataMember(Name = "processName"), JsonProperty("processName")]
        public string processName;
        [DataMember(Name = "grafik"), JsonProperty("grafik")]
        public string grafik;
        [DataMember(Name = "url"), JsonProperty("url")]
        public string url;
        [DataMember(Name = "urlBez"), JsonProperty("urlBez")]
        public string urlBez;
        /// <summary>
        /// Parsed as an integer; an absent key leaves it 0.
        /// </summary>
        [DataMember(Name = "authCode"), JsonProperty("authCode")]
        public int authCode;

    }
}
