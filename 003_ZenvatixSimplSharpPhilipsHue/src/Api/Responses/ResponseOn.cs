/*
 * Unwraps the JSON "on" object, whose own "on" key holds the boolean.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class ResponseOn
    {
        [JsonProperty("on")]
        public bool On { get; set; }
    }
}
