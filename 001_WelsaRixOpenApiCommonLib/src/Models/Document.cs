using C = Newtonsoft.Json.JsonPropertyAttribute;

namespace WelsaRix.OpenApi.CommonLib.Models
{
    public class Document
    {
        [C("name")]
        public string Name { get; set; }

        [C("path")]
        public string Path { get; set; }

        [C("isMerge")]
        public bool IsMerge { get; set; }
    }
}
