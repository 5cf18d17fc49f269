/*
 * Maps a JSON killswitch message with keys action, expDuration and text, where action arrives as
 * an integer and expDuration as a string.
 */
using Newtonsoft.Json;

namespace UMappe.Entities
{
    public class Killswitch
    {
        [JsonProperty(PropertyName = "action")]
        public int Action { get; set; }

        [JsonProperty(PropertyName = "expDuration")]
        public string ExpDuration { get; set; }

        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; }
    }
}
