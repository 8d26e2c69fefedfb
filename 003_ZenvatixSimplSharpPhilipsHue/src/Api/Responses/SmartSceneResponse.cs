/*
 * Holds one smart scene deserialised from JSON: its id, metadata and group reference, shaped like
 * a scene but without actions.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class SmartSceneResponse
    {
        [JsonProperty("id")]
        internal string Id { get; set; }

        [JsonProperty("metadata")]
        internal ResponseMetadata Metadata { get; set; }

        [JsonProperty("group")]
        internal ResponseRid Group { get; set; }
    }
}
