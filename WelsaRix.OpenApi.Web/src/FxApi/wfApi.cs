using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace WelsaRix.OpenApi.Web.FxApi
{
    /// <summary>
    /// SOAP proxy for the FXC server's wfApi service; the URL comes from Settings.
    /// </summary>
    [WebServiceBinding(Name = "wfApiSoap", Namespace = "http://welsarixserver/services/")]
    public class wfApi : SoapHttpClientProtocol
    {
        public wfApi()
        {
            this.Url = Properties.Settings.Default.WelsaRix_OpenApi_Web_FxApi_wfApi;
        }

        /// <summary>
        /// Returns the user's id, or 0 for an unknown user or a wrong password.
        /// </summary>
        [SoapDocumentMethod("http://welsarixserver/services/AuthenticateUser", RequestNamespace = "http://welsarixserver/services/", ResponseNamespace = "http://welsarixserver/services/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public long AuthenticateUser(string userName, string password)
        {
            object[] results = this.Invoke("AuthenticateUser", new object[] { userName, password });
            return ((long)(results[0]));
        }
    }
}
