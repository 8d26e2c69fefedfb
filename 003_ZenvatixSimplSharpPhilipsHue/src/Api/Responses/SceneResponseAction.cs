/*
 * One scene action deserialised from JSON, carrying only its target reference.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class SceneResponseAction
    {
        [JsonProperty("target")]
        public ResponseRid Target { get; set; }
    }
}
