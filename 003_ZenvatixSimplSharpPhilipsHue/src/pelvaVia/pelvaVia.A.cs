/*
 * Maps a JSON reply with keys data, message and error_code onto three properties.
 */
using Newtonsoft.Json;

namespace pelvaVia {
   internal sealed class ApiResponse {
      [JsonProperty("data")]
      public ApiResponseData[] Data { get; set; }
      [JsonProperty("message")]
      public string Message { get; set; }
      [JsonProperty("error_code")]
      public string ErrorCode { get; set; }
   }
}
