/*
 * One fax recipient as JSON: the address with its IsRawFax flag, a name and company, and a
 * separate NotifyAddress, each under its camel-case key.
 */
using Newtonsoft.Json;

namespace WelsaRix.OpenApi.CommonLib.Models
{
    public class Recipient
    {
        [JsonProperty("isRawFax")]
        public bool IsRawFax { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("company")]
        public string Company { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("notifyAddress")]
        public string NotifyAddress { get; set; }
    }
}
