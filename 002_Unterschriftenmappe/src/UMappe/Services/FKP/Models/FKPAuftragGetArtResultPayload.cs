/*
 * Holds the single string Auftrag read from the response's "payload" member.
 */
using Newtonsoft.Json;

namespace UMappe.Services.FKP.Models
{
    public class FKPAuftragGetArtResultPayload
    {
        [JsonProperty]
        public string Auftrag { get; private set; }
    }
}
