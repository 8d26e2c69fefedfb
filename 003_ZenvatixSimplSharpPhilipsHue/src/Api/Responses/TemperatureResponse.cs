/*
 * Holds one temperature reading deserialised from JSON: the resource id, its owner reference and
 * the temperature object.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class TemperatureResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("owner")]
        public ResponseOwner Owner { get; set; }

        [JsonProperty("temperature")]
        public ResponseTemp Temperature { get; set; }
    }
}
