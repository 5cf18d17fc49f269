/*
 * Maps a JSON branding object with lowercase keys svgimage, id and version onto properties through
 * Newtonsoft.Json attributes.
 */
using Newtonsoft.Json;

namespace UMappe.Entities
{
    public class Branding
    {
        [JsonProperty(PropertyName = "svgimage")]
        public string SVGImage { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "version")]
        public int Version { get; set; }
    }
}
