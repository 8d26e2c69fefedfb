/*
 * Binds the "name" key of the product_data object that LightResponse.Data holds.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class ProductData
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
