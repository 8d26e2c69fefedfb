/*
 * Maps one light's JSON object, sharing the owner, on, dimming, colour temperature and colour
 * types with GroupResponse and adding metadata and product data. Every nested member is a
 * reference type, so any sub-object the JSON omits leaves null.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class LightResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("owner")]
        public ResponseOwner Owner { get; set; }

        [JsonProperty("metadata")]
        public ResponseMetadata Metadata { get; set; }

        [JsonProperty("on")]
        public ResponseOn On { get; set; }

        [JsonProperty("dimming")]
        public ResponseDimming Dimming { get; set; }

        [JsonProperty("color_temperature")]
        public ResponseColourTemp ColourTemperature { get; set; }

        [JsonProperty("color")]
        public ResponseColour Colour { get; set; }

        /// <summary>
        /// Bound to "product_data"; the JSON key, not the C# name Data, decides the match.
        /// </summary>
        [JsonProperty("product_data")]
        public ProductData Data { get; set; }
    }
}
