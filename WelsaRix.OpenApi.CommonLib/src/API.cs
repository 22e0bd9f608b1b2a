/*
 * Pairs an endpoint URL with a RestSharp HTTP method; the parameterless constructor leaves Url
 * null.
 */
using RestSharp;

namespace WelsaRix.OpenApi.CommonLib
{
    public class API
    {
        public API()
        {

        }
        public API(string url, Method method)
        {
            Url = url;
            Method = method; 
        }
        public string Url { get; set; }
        public Method Method { get; set; }
    }
}
