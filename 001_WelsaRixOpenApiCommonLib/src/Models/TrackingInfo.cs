using C = Newtonsoft.Json.JsonPropertyAttribute;

namespace WelsaRix.OpenApi.CommonLib.Models
{
    public class TrackingInfo
    {
        [C("label")]
        public string Label { get; set; }

        [C("value")]
        public string Value { get; set; }
    }
}
