/*
 * A request service entry with a numeric id and version; ChannelManager sends one, filled from the
 * stored branding.
 */
using System.Runtime.Serialization;


namespace UMappe.Services.Channel
{
    public class NonNeoService : Service
    {
        [DataMember(Name = "id")]
        public int id;
        [DataMember(Name = "version")]
        public int version;
    }
}
