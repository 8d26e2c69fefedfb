/*
 * Holds the motion flag with its motion_valid flag; either missing key reads as false.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class ResponseMotion
    {
        [JsonProperty("motion")]
        public bool Motion { get; set; }

        [JsonProperty("motion_valid")]
        public bool MotionValid { get; set; }
    }
}
