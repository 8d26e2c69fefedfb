/*
 * Generic envelope: Errors holds ResponseError entries and Data a list of T, such as
 * LightResponse; each list stays null when its key is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses.Responses
{
    public class ApiResponse<T>
    {
        [JsonProperty("errors")]
        public IList<ResponseError> Errors { get; set; }

        [JsonProperty("data")]
        public IList<T> Data { get; set; }
    }
}
