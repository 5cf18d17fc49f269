/*
 * Request body types that IKEARestClient serializes with Json.NET: a product id and version plus a
 * list of Service entries, each with a service name, a blz and protocol numbers. Json.NET honors
 * the DataMember names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace UMappe.Services.IKEA
{
    [DataContract]
    public class IKEARequestData
    {
        [DataMember(Name = "productId")]
        public int productId;

        [DataMember(Name = "productVersion")]
        public string productVersion;

        [DataMember(Name = "services")]
        public List<Service> services;
    }

    [DataContract]
    public class Service
    {
        [DataMember(Name = "service")]
        public string service;

        [DataMember(Name = "blz")]
        public string blz;

        [DataMember(Name = "comProtocolList")]
        public List<int> comProtocolList;
    }
}
