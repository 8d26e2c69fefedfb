/*
 * Brightness is a double, so fractional values from the JSON are kept.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class ResponseDimming
    {
        [JsonProperty("brightness")]
        public double Brightness { get; set; }
    }
}
