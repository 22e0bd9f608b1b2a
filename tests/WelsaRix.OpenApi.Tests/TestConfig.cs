using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelsaRix.OpenApi.Tests
{
    /// <summary>
    /// Helpers shared by the tests: free ports, the test's own config file, HTTP posts.
    /// </summary>
    internal static class TestConfig
    {
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Changes one appSettings value for this process, in Mono's loaded configuration.</summary>
        public static void SetAppSetting(string key, string value)
        {
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var configurationProperty = system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic);
            if (configurationProperty == null)
            {
                // System.Web's configuration took over (a SOAP call in this process): it keeps one
                // read-only appSettings collection.
                var settings = ConfigurationManager.AppSettings;
                typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(settings, false);
                settings[key] = value;
                return;
            }
            var config = (Configuration)configurationProperty.GetValue(system);
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
        }

        /// <summary>POSTs a body and returns the status code and the answer's text.</summary>
        public static (int Status, string Body) Post(string url, string body, string contentType = "application/json")
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = contentType;
            byte[] data = Encoding.UTF8.GetBytes(body);
            using (var s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            HttpWebResponse resp;
            try { resp = (HttpWebResponse)req.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { resp = (HttpWebResponse)ex.Response; }
            using (resp)
            using (var r = new StreamReader(resp.GetResponseStream()))
                return ((int)resp.StatusCode, r.ReadToEnd());
        }
    }
}
