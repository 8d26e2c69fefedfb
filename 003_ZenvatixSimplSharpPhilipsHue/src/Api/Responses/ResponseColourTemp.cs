/*
 * Pairs the mirek value with its mirek_valid flag; each defaults to 0 or false when absent.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
    public class ResponseColourTemp
    {
        [JsonProperty("mirek")]
        public int Mirek { get; set; }

        [JsonProperty("mirek_valid")]
        public bool MirekValid { get; set; }
    }
}
