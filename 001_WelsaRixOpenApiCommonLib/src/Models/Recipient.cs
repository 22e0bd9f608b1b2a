using C = Newtonsoft.Json.JsonPropertyAttribute;

namespace WelsaRix.OpenApi.CommonLib.Models
{
    public class Recipient
    {
        [C("isRawFax")]
        public bool IsRawFax { get; set; }

        [C("address")]
        public string Address { get; set; }

        [C("company")]
        public string Company { get; set; }

        [C("name")]
        public string Name { get; set; }

        [C("notifyAddress")]
        public string NotifyAddress { get; set; }
    }
}
