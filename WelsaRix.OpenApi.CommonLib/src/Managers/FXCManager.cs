using System.Configuration;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using WelsaRix.OpenApi.CommonLib.Models.MessageSend;

namespace WelsaRix.OpenApi.CommonLib.Managers
{
    /// <summary>
    /// Calls the FXC server's REST API; the base URL comes from the appSettings key FxcApiUrl.
    /// </summary>
    public class FXCManager
    {
        private static readonly API SendMessageApi = new API("api/messages", Method.Post);

        private readonly string _token;

        public FXCManager()
        {

        }

        /// <summary>
        /// The token is sent as a bearer token with every call.
        /// </summary>
        public FXCManager(string token)
        {
            _token = token;
        }

        /// <summary>
        /// Posts the message as JSON; Data carries the new MessageID, or is null when the server
        /// answers an error.
        /// </summary>
        public RestResponse<Response> SendMessage(Request request)
        {
            var client = new RestClient(ConfigurationManager.AppSettings["FxcApiUrl"]);
            client.UseNewtonsoftJson();

            var restRequest = new RestRequest(SendMessageApi.Url, SendMessageApi.Method);
            if (!string.IsNullOrEmpty(_token))
            {
                restRequest.AddHeader("Authorization", "Bearer " + _token);
            }
            restRequest.AddJsonBody(request);

            var response = client.Execute<Response>(restRequest);
            if (!response.IsSuccessful)
            {
                response.Data = null;
            }
            return response;
        }
    }
}
