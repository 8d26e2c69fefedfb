/*
 * Holds only a rid string, without the rtype that ResponseOwner also carries.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class ResponseRid
    {
        [JsonProperty("rid")]
        public string Rid { get; set; }
    }
}
