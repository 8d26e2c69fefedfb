/*
 * Holds battery state as a string and battery level as an integer; a missing level reads 0.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class ResponsePowerState
    {
        [JsonProperty("battery_state")]
        public string BatteryState { get; set; }

        [JsonProperty("battery_level")]
        public int BatteryLevel { get; set; }

    }
}
