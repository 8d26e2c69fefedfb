/*
 * Reads only the metadata object from a resource's JSON; other keys are ignored.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class NameByRidResponse
    {
        [JsonProperty("metadata")]
        public ResponseMetadata Metadata { get; set; }
    }
}
