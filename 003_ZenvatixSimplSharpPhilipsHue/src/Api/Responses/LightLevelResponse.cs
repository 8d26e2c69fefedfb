/*
 * Maps a light-level reading whose number sits one object deeper, under "light" then
 * "light_level", so reaching it goes through LightLevelResponseLevel.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class LightLevelResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("light")]
        public LightLevelResponseLevel Light { get; set; }
        
        [JsonProperty("owner")]
        public ResponseOwner Owner { get; set; }
        
    }

    /// <summary>
    /// Wraps the inner object; Light stays null when the "light" key is absent, so check it before
    /// reading LightLevel.
    /// </summary>
    public class LightLevelResponseLevel
    {
        [JsonProperty("light_level")]
        public int LightLevel { get; set; }
    }
}
