/*
 * Types that Json.NET fills from the reply of the multi-service call: a list of services, each
 * possibly holding an IKEA record with bank details and ebics connection data. IKEAManager reads
 * only the first service whose IKEA is set and rejects it when ebics is null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace UMappe.Services.IKEA
{
    [DataContract]
    public class IKEAResponseData
    {
        [DataMember(Name = "services")]
        public List<ResponseService> services;
    }
    [DataContract]
    public class ResponseService
    {
        /// <summary>
        /// Unlike the other members this is a property; under DataContract only DataMember members
        /// are mapped, here by the name "IKEA".
        /// </summary>
        [DataMember(Name = "IKEA")]
        public IKEA IKEA { get; set; }
    }

    [DataContract]
    public class IKEA
    {
        [DataMember(Name = "status")]
        public string status;

        [DataMember(Name = "id")]
        public int id;

        [DataMember(Name = "version")]
        public int version;

        [DataMember(Name = "blz")]
        public string blz;

        [DataMember(Name = "bankName")]
        public string bankName;

        /// <summary>
        /// When the JSON lacks this member it stays null, and IKEAManager then discards the whole
        /// record.
        /// </summary>
        [DataMember(Name = "ebics")]
        public EbicsConnectionData ebics;
    }
    [DataContract]
    public class EbicsConnectionData
    {
        [DataMember(Name = "rzId")]
        public int rzId;

        [DataMember(Name = "statusCode")]
        public int statusCode;


        [DataMember(Name = "defaultInfoText")]
        public string defaultInfoText;

        [DataMember(Name = "serviceUrl")]
        public string serviceUrl;

        [DataMember(Name = "ebicsMedia")]
        public string ebicsMedia;

        [DataMember(Name = "hostId")]
        public string hostId;

        [DataMember(Name = "ebicsVersion")]
        public int ebicsVersion;

    }
}
