/*
 * Wraps the colour object; its coordinates sit one level deeper, under "xy".
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class ResponseColour
    {
        [JsonProperty("xy")]
        public ResponseColourXy Xy { get; set; }
    }
}
