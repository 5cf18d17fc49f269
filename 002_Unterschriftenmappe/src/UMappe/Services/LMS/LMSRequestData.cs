/*
 * Carries the fields of a request as a flat data contract; each public field is serialized under
 * the key given in its DataMember attribute, so those names, not the field names, set the JSON
 * shape.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace UMappe.Services.LMS
{
    [DataContract]
    public class LMSRequestData
    {
        [DataMember(Name = "uid")]
        public string uid;

        [DataMember(Name = "distribution")]
        public string distribution;

        [DataMember(Name = "keyOrBen")]
        public string keyOrBen;

        [DataMember(Name = "deviceName")]
        public string deviceName;

        [DataMember(Name = "blzs")]
        public List<string> blzs;

        [DataMember(Name = "clientOsVersion")]
        public string clientOsVersion;

        [DataMember(Name = "lang")]
        public string lang;

        [DataMember(Name = "productVersion")]
        public string productVersion;

        /// <summary>
        /// Only this field is dropped from the JSON when it is null.
        /// </summary>
        [DataMember(Name = "context")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string context;
    }
}
