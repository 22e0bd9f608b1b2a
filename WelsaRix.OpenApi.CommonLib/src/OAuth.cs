/*
 * Defines the JSON shapes of a token request and its response as classes nested in an otherwise
 * empty OAuth class.
 */
using Newtonsoft.Json;

namespace WelsaRix.OpenApi.CommonLib
{
    public class OAuth
    {
        public OAuth()
        {

        }

        public class Request
        {
            /// <summary>
            /// JsonProperty fixes each wire name, so renaming a C# property leaves the JSON
            /// unchanged.
            /// </summary>
            [JsonProperty("username")]
            public string Username { get; set; }

            [JsonProperty("password")]
            public string Password { get; set; }

            [JsonProperty("grant_type")]
            public string GrantType { get; set; }

            [JsonProperty("authID")]
            public string AuthID { get; set; }

            [JsonProperty("mfpUserID")]
            public string MfpUserID { get; set; }
        }

        public class Response
        {
            [JsonProperty("access_token")]
            public string AccessToken { get; set; }

            [JsonProperty("token_type")]
            public string TokenType { get; set; }

            /// <summary>
            /// Read as an integer, while the dotted names below map to string properties and keep
            /// their values as unparsed text.
            /// </summary>
            [JsonProperty("expires_in")]
            public int ExpiresIn { get; set; }

            [JsonProperty(".persistent")]
            public string Persistent { get; set; }

            [JsonProperty(".issued")]
            public string Issued { get; set; }

            [JsonProperty(".expires")]
            public string Expires { get; set; }

            /// <summary>
            /// Filled only when the response JSON has an error field; otherwise it stays null.
            /// </summary>
            [JsonProperty("error")]
            public string Error { get; set; }
        }
    }
}
