/*
 * Binds the metadata object's name, used by LightResponse and NameByRidResponse.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class ResponseMetadata
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
