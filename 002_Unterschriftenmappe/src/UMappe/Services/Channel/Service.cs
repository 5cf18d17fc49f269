/*
 * Base type for request service entries; holds the service name, such as the branding name that
 * ChannelManager sets.
 */
using System.Runtime.Serialization;


namespace UMappe.Services.Channel
{
    public class Service
    {
        [DataMember(Name = "service")]
        public string service;

    }
}
