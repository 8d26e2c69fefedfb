/*
 * One entry of ApiResponse.Errors: a numeric type code plus its description text.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class ResponseError
    {
        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
