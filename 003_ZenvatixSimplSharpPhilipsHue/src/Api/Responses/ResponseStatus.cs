/*
 * Binds the "active" key as a string; no other field is read.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class ResponseStatus
    {
        [JsonProperty("active")]
        public string Active { get; set; }
    }
}
