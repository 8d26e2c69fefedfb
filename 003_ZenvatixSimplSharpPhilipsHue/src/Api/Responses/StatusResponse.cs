/*
 * Pairs a resource id with its status object, as read from JSON.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class StatusResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public ResponseStatus Status { get; set; }
    }
}
