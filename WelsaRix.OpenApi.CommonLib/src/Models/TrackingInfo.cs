/*
 * A label and value pair, serialized under the keys "label" and "value".
 */
using Newtonsoft.Json;

namespace WelsaRix.OpenApi.CommonLib.Models
{
    public class TrackingInfo
    {
        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
