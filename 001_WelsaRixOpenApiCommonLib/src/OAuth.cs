using C = Newtonsoft.Json.JsonPropertyAttribute;

namespace WelsaRix.OpenApi.CommonLib
{
    /// <summary>
    /// JSON shapes for the token request and response; property names come from the attributes.
    /// </summary>
    public class OAuth
    {
        public OAuth()
        {

        }

        public class Request
        {
            [C("username")]
            public string Username { get; set; }

            [C("password")]
            public string Password { get; set; }

            [C("grant_type")]
            public string GrantType { get; set; }

            [C("authID")]
            public string AuthID { get; set; }

            [C("mfpUserID")]
            public string MfpUserID { get; set; }
        }

        public class Response
        {
            [C("access_token")]
            public string AccessToken { get; set; }

            [C("token_type")]
            public string TokenType { get; set; }

            [C("expires_in")]
            public int ExpiresIn { get; set; }

            /// <summary>
            /// Leading dots in these names must match the JSON keys exactly.
            /// </summary>
            [C(".persistent")]
            public string Persistent { get; set; }

            [C(".issued")]
            public string Issued { get; set; }

            [C(".expires")]
            public string Expires { get; set; }

            /// <summary>
            /// Set when the server rejects the login; AccessToken is then expected to be empty.
            /// </summary>
            [C("error")]
            public string Error { get; set; }
        }
    }
}
