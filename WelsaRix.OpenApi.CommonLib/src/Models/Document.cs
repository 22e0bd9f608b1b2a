/*
 * One entry in a message's document list: a name, a path and a merge flag, each under its
 * camel-case JSON key.
 */
using Newtonsoft.Json;

namespace WelsaRix.OpenApi.CommonLib.Models
{
    public class Document
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("isMerge")]
        public bool IsMerge { get; set; }
    }
}
