/*
 * Maps a motion resource's JSON: Enabled is a flat boolean on the object, while the reading and
 * its validity flag sit inside the nested ResponseMotion.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class MotionResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("owner")]
        public ResponseOwner Owner { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("motion")]
        public ResponseMotion Motion { get; set; }
    }
}
