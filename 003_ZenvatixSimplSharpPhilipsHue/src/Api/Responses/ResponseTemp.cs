/*
 * Binds the "temperature" key as a double, so fractional readings survive.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class ResponseTemp
    {
        [JsonProperty("temperature")]
        public double Temperature { get; set; }
    }
}
