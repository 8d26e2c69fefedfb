/*
 * Holds a group's action state as Newtonsoft.Json reads it; each property is bound by its
 * JsonProperty key, not its C# name, and absent keys leave the defaults false, 0 or null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class GroupActionResponse
    {
        [JsonProperty("on")]
        public bool On { get; set; }

        [JsonProperty("bri")]
        public int Bri { get; set; }

        [JsonProperty("hue")]
        public int Hue { get; set; }

        [JsonProperty("sat")]
        public int Sat { get; set; }

        /// <summary>
        /// A list rather than a fixed pair, so its length follows the JSON array, and it stays null
        /// when the key is absent.
        /// </summary>
        [JsonProperty("xy")]
        public IList<double> Xy { get; set; }

        [JsonProperty("ct")]
        public int Ct { get; set; }
        
        [JsonProperty("alert")]
        public string Alert { get; set; }

        [JsonProperty("effect")]
        public string Effect { get; set; }

        [JsonProperty("colormode")]
        public string ColourMode { get; set; }
    }
}
