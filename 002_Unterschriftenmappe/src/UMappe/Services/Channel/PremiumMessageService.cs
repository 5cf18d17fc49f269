/*
 * A request service entry with a module bit pattern, id and version. Unlike the other Service
 * subclasses it is marked DataContract, and its service field hides the inherited one.
 */
using System.Runtime.Serialization;


namespace UMappe.Services.Channel
{
    [DataContract]
    public class PremiumMessageService : Service
    {
        [DataMember(Name = "moduleBitPattern")]
        public string moduleBitPattern;
        [DataMember(Name = "id")]
        public int id;
        [DataMember(Name = "version")]
        public int version;
        [DataMember(Name = "service")]
        public string service;
    }

   
}
