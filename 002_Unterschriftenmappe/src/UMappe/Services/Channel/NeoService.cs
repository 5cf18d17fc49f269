/*
 * A request service entry that adds a module bit pattern and declares its own service field, which
 * hides the inherited one.
 */
using System.Runtime.Serialization;

namespace UMappe.Services.Channel
{
    public class NeoService : Service
    {
        [DataMember(Name = "moduleBitPattern")]
        public string moduleBitPattern;

        [DataMember(Name = "service")]
        public string service;
    }
}
