/*
 * Holds one scene deserialised from JSON by Newtonsoft.Json: its id, metadata, group reference and
 * the targets of its actions, mapped by JsonProperty names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class SceneResponse
    {
        [JsonProperty("id")]
        internal string Id { get; set; }

        [JsonProperty("metadata")]
        internal ResponseMetadata Metadata { get; set; }

        [JsonProperty("group")]
        internal ResponseRid Group { get; set; }

        [JsonProperty("actions")]
        internal IList<SceneResponseAction> Actions { get; set; }
    }
}
