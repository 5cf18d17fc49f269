/*
 * One segment of an order from the detail request; SegmentId is an int here although the request
 * parameter passes it as a string.
 */
using Newtonsoft.Json;

namespace UMappe.Services.FKP.Models
{
    public class FKPAuftragDetail
    {
        [JsonProperty]
        public string AuftragId { get; private set; }

        [JsonProperty]
        public int SegmentId { get; private set; }

        [JsonProperty]
        public string SegmentInhalt { get; private set; }
    }
}
