/*
 * A small stateful HTTP client for page tests. Get and Post both go through Send, which keeps the
 * answer's HTML and final URL; the next Post reads the form out of that stored page with regular
 * expressions. Cookies live in one container per instance, and the User-Agent carries the session
 * ID given at construction, so one instance stands for one panel session. Redirects are followed
 * by hand, so Redirect can report the status that led to the page. Post therefore needs an earlier
 * Get or Post.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace WelsaRix.OpenApi.Tests
{
    /// <summary>
    /// A minimal browser for the site's WebForms pages: keeps cookies, sends the panel browser's
    /// User-Agent, follows redirects and posts a page's form back with all its current values.
    /// </summary>
    internal class PanelBrowser
    {
        public const string Site = "http://127.0.0.1:8080/OAPI/";
        private readonly CookieContainer cookies = new CookieContainer();
        private readonly string userAgent;

        public string Html { get; private set; }
        public Uri Url { get; private set; }
        /// <summary>The status of the redirect that led to this page (0 when none did).</summary>
        public int Redirect { get; private set; }

        public PanelBrowser(string sessionId)
        {
            // The session ID is placed in the User-Agent as OAPSessionID= followed by the ID and a
            // semicolon.
            userAgent = "Mozilla/5.0 (X11; Linux) AppleWebKit/537 (KHTML, like Gecko) OAPSessionID=" + sessionId + ";";
        }

        public PanelBrowser Get(string page) => Send(new Uri(new Uri(Site), page), null);

        /// <summary>Posts the page's form: its current fields, changed by <paramref name="set"/>, plus the clicked button (if any).</summary>
        public PanelBrowser Post(string button, Dictionary<string, string> set = null, bool image = false)
        {
            var fields = Fields();
            // Entries in set override or add fields. An image button is sent as its .x and .y
            // click coordinates. Any other button is sent with its name and the value read from
            // the page, which is empty if the pattern finds no match.
            foreach (var kv in set ?? new Dictionary<string, string>()) fields[kv.Key] = kv.Value;
            if (image) { fields[button + ".x"] = "5"; fields[button + ".y"] = "5"; }
            else if (button != null) fields[button] = Regex.Match(Html, "name=\"" + Regex.Escape(button) + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
            // The action is HTML-decoded and resolved against the current page URL, so relative
            // actions work.
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            // Fields with a null value are left out, and keys and values are percent-encoded.
            string body = string.Join("&", fields.Where(f => f.Value != null).Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)));
            return Send(new Uri(Url, action), body);
        }

        /// <summary>The form's inputs as a browser would send them (checked boxes only, selected options).</summary>
        public Dictionary<string, string> Fields()
        {
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                string tag = m.Value, name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLower();
                // Inputs without a name, and all button types, are skipped. Unchecked checkboxes
                // and radios are skipped as well. A checked checkbox without a value sends on.
                if (name == null || type == "submit" || type == "image" || type == "button") continue;
                if ((type == "checkbox" || type == "radio") && !tag.Contains("checked")) continue;
                fields[name] = Attr(tag, "value") ?? (type == "checkbox" ? "on" : "");
            }
            // Drops the leading line break that HTML ignores after the opening textarea tag. The
            // pattern matches only content that has no < character.
            foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>([^<]*)</textarea>"))
                fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // Looks for the option marked selected, with that attribute before or after value,
                // which is why there are two groups. If no option is marked, it falls back to the
                // first option.
                var selected = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected");
                if (!selected.Success) selected = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                fields[m.Groups[1].Value] = selected.Groups[1].Success ? selected.Groups[1].Value : selected.Groups[2].Value;
            }
            return fields;
        }

        /// <summary>Drops the session cookie, as when the site's session has expired; the sign-in stays.</summary>
        public PanelBrowser LoseSession()
        {
            // Expiring only this cookie removes it from later requests; all other cookies in the
            // container stay.
            foreach (Cookie c in cookies.GetCookies(new Uri(Site))) if (c.Name == "ASP.NET_SessionId") c.Expired = true;
            return this;
        }

        /// <summary>The value of the input with that id.</summary>
        public string Value(string id) => Attr(Regex.Match(Html, "<input[^>]*id=\"" + id + "\"[^>]*>").Value, "value");

        private static string Attr(string tag, string name)
        {
            // The leading whitespace stops name from matching the end of a longer attribute name,
            // such as data-name.
            var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        private PanelBrowser Send(Uri url, string body)
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.CookieContainer = cookies;
            req.UserAgent = userAgent;
            req.Timeout = 60000;
            // Automatic redirects are off, so the 3xx status can be recorded while Location is
            // followed by hand.
            req.AllowAutoRedirect = false;
            if (body != null)
            {
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                byte[] data = Encoding.UTF8.GetBytes(body);
                using (var s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            }
            HttpWebResponse resp;
            try { resp = (HttpWebResponse)req.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { resp = (HttpWebResponse)ex.Response; }
            using (resp)
            using (var r = new StreamReader(resp.GetResponseStream()))
            {
                Html = r.ReadToEnd();
                Url = resp.ResponseUri;
                Redirect = 0;
                if ((int)resp.StatusCode / 100 == 3)
                {
                    // The target is fetched as a GET, even after a POST, and the inner Send
                    // overwrites Html and Url. Redirect is set after that call returns. In a chain
                    // of a 302, then a 301, then a 200, Redirect therefore ends as 302, the status
                    // of the first hop.
                    Send(new Uri(url, resp.Headers["Location"]), null);
                    Redirect = (int)resp.StatusCode;
                }
                else if (resp.StatusCode != HttpStatusCode.OK) throw new Exception(url + " answered " + (int)resp.StatusCode + ": " + Html);
            }
            return this;
        }
    }
}
