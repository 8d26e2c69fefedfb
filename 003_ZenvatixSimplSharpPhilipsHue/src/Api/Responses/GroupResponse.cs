/*
 * Maps a group's JSON object onto nested types shared with LightResponse for owner, on, dimming,
 * colour temperature and colour. A sub-object missing from the JSON deserializes to null, so check
 * it before reading its fields.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class GroupResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("owner")]
        public ResponseOwner Owner { get; set; }

        [JsonProperty("on")]
        public ResponseOn On { get; set; }

        [JsonProperty("dimming")]
        public ResponseDimming Dimming { get; set; }
        
        [JsonProperty("color_temperature")]
        public ResponseColourTemp ColourTemperature { get; set; }

        [JsonProperty("color")]
        public ResponseColour Colour { get; set; }
    }
}
