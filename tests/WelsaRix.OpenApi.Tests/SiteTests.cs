/*
 * Tests drive the running site over HTTP through PanelBrowser, and post form requests to the
 * OAPI37 web service to start and stop its listeners. Each test instance gets its own random
 * session ID and a free scan port. The device side is played by posting SessionBegin to the Scan
 * Browser listener, after which a scan start on the panel pages should reach the device. Results
 * are checked in the rendered HTML, in the site's sdk.log JSON lines and in the fax XML written
 * per job ticket. Dispose stops every service, so one test's listeners do not carry into the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WelsaRix.OpenApi.Tests
{
    /// <summary>
    /// The pages and the web service through the running site (./start.sh): the panel browser's pages over HTTP, the
    /// site's Scan Browser listener for the device's side.
    /// </summary>
    public class SiteTests : IDisposable
    {
        /// <summary>
        /// Base of every web service call; the method name is appended to form the endpoint.
        /// </summary>
        private const string Service = PanelBrowser.Site + "OAPI37/WebServices/OAPIService.asmx/";
        /// <summary>
        /// The site writes one XML file per fax job into this folder, named after the job ticket
        /// ID.
        /// </summary>
        private const string FaxDir = "/tmp/welsarix/fax";
        /// <summary>
        /// This form tail is appended to every Start*Service call. It carries FTP settings with
        /// anonymous login, passive mode, no proxy and no SSL.
        /// </summary>
        private const string FtpAndSsl = "&ftpAddress=127.0.0.1&ftpPort=21&ftpDirectory=%2F&ftpUsername=u&ftpPassword=p&useAnonymous=true&useProxy=false&usePassive=true&useSsl=false";
        /// <summary>
        /// The site's log folder, reached by walking five directories up from the test binaries
        /// into the web project's src/Log.
        /// </summary>
        private static readonly string SiteLog = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../WelsaRix.OpenApi.Web/src/Log"));
        /// <summary>
        /// The session ID is "W" plus the first 10 hex digits of a new GUID, 11 characters in all.
        /// Being unique per instance keeps this test's log lines and device session apart from
        /// other tests'.
        /// </summary>
        private readonly string session = "W" + Guid.NewGuid().ToString("N").Substring(0, 10);
        /// <summary>
        /// A free port for this instance's Scan Browser listener, so parallel instances do not
        /// collide.
        /// </summary>
        private readonly int scanPort = TestConfig.FreePort();

        /// <summary>
        /// xUnit disposes the instance after each test. Stopping every service frees the ports even
        /// when a test failed partway.
        /// </summary>
        public void Dispose() => TestConfig.Post(Service + "StopAllService", "", "application/x-www-form-urlencoded");

        /// <summary>
        /// Builds form fields from alternating name and value arguments, so Set("a","1","b","2")
        /// gives a=1 and b=2. A repeated name keeps its last value, and an odd count throws on the
        /// missing final value.
        /// </summary>
        private static Dictionary<string, string> Set(params string[] pairs)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2) d[pairs[i]] = pairs[i + 1];
            return d;
        }

        /// <summary>
        /// Parses a web service XML reply and returns the text of each child of the root, in order.
        /// </summary>
        private static string[] Strings(string xml) => XDocument.Parse(xml).Root.Elements().Select(e => e.Value).ToArray();

        /// <summary>
        /// Opens the page under this session and submits the sign-in form for the fixed test user.
        /// The default password is the valid one.
        /// </summary>
        private PanelBrowser SignIn(string password = "alice123", string page = "default.aspx") =>
            new PanelBrowser(session).Get(page).Post("ButtonSubmit", Set("TextBoxUserName", "alice", "TextBoxPassword", password));

        /// <summary>The device begins the panel browser's session on the site's Scan Browser listener.</summary>
        private void DeviceBeginsSession()
        {
            // Starts the site's Scan Browser listener on this instance's port, and its reply must
            // confirm the port.
            string started = TestConfig.Post(Service + "StartScanBrowserService", "scanBrowserPort=" + scanPort
                + FtpAndSsl,
                "application/x-www-form-urlencoded").Body;
            Assert.Contains("started to listen the port " + scanPort, started);
            // Posts SessionBegin for this session with application number 1, as the device would;
            // the listener must answer 200.
            Assert.Equal(200, TestConfig.Post("http://127.0.0.1:" + scanPort + "/SessionBegin", "{\"SessionID\":\"" + session + "\",\"ApplicationNo\":1}").Status);
        }

        private JObject StartJobLogged()
        {
            // Reads every sdk.log under the log folder, parses each line as JSON and keeps the
            // last StartJobRequest for this session. A line that is not JSON makes JObject.Parse
            // throw.
            var line = Directory.GetFiles(SiteLog, "sdk.log", SearchOption.AllDirectories).SelectMany(File.ReadAllLines).Select(JObject.Parse)
                .LastOrDefault(l => (string)l["kind"] == "request:StartJobRequest" && (string)l["data"]["request"]["SessionID"] == session);
            Assert.NotNull(line);
            // Only the request payload is returned, so callers read ScanSetting, ApplicationNo and
            // JobTicketID directly.
            return (JObject)line["data"]["request"];
        }

        [Fact]
        public void Login_TakesTheSessionFromTheUserAgentAndShowsTheSender()
        {
            // A wrong password keeps the sign-in page and shows its error. The valid one lands on
            // the default page with the sender fields filled in.
            var page = SignIn("wrong");
            Assert.Contains("Invalid User or Password", page.Html);

            page = SignIn();
            Assert.EndsWith("/OAPI/default.aspx", page.Url.AbsolutePath);
            Assert.Equal("Alice Anders", page.Value("TextBoxSenderName"));
            Assert.Equal("Acme Corp", page.Value("TextBoxSenderCompany"));
        }

        [Fact]
        public void Compose_ContinueNeedsARecipient()
        {
            // Continue with neither a fax number nor a selected recipient is refused with a
            // message.
            var page = SignIn().Post("ButtonContinue");
            Assert.Contains("Please enter fax number or select recipient(s) from Address Book", page.Html);

            // A subject cleared on the way to the address book stays cleared.
            page.Post("ImgButtonAddRecp", Set("TextBoxSubject", "Draft"), image: true).Post("ButtonBack");
            Assert.Equal("Draft", page.Value("TextBoxSubject"));
            page.Post("ImgButtonAddRecp", Set("TextBoxSubject", ""), image: true).Post("ButtonBack");
            Assert.True(string.IsNullOrEmpty(page.Value("TextBoxSubject")));

            // With a number and a subject, Continue moves on to the scan settings page.
            page.Post("ButtonContinue", Set("TextBoxFaxNumber", "555-9000", "TextBoxSubject", "Quick"));
            Assert.EndsWith("fxScanSettings.aspx", page.Url.AbsolutePath, StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void AddressBook_AddsAManualRecipientWhenItHasAFaxNumber_AndTheListRemovesIt()
        {
            var page = SignIn().Post("ImgButtonAddRecp", image: true);
            Assert.EndsWith("FxAddressBookType.aspx", page.Url.AbsolutePath);
            // Manual entry without a fax number is refused, and no recipient count appears.
            page.Post("ImgButtonManualEntry", image: true)
                .Post("ButtonAddManualRecipient", Set("TextBoxRecipientName", "Nofax", "TextBoxFax", ""));
            Assert.Contains("Fax number is required", page.Html);
            Assert.DoesNotContain("Recipient (1)", page.Html);

            page.Post("ButtonAddManualRecipient", Set("TextBoxRecipientName", "Rita", "TextBoxCompanyName", "R Co", "TextBoxFax", "555-7001"))
                .Post("ButtonAddManualRecipient", Set("TextBoxRecipientName", "Sam", "TextBoxFax", "555-7002"));
            Assert.Contains("Recipient (2)", page.Html);

            // Remove with no row checked leaves both recipients in place.
            page.Post("ButtonViewRecp").Post("btnRemove");
            Assert.Contains("Recipients (2)", page.Html);

            // Hand-typed entries all carry AddressID "0": only the checked row goes.
            page.Get("FxSelectedRecp.aspx");
            // Captures the checkbox name in the second recipient's row. The tempered pattern stops
            // at </tr>, so the match cannot run into a later row.
            string sam = Regex.Match(page.Html, "name=\"([^\"]*chkSelect)\"[^>]*>(?:(?!</tr>).)*555-7002", RegexOptions.Singleline).Groups[1].Value;
            page.Post("btnRemove", Set(sam, "on"));
            Assert.EndsWith("Default.aspx", page.Url.AbsolutePath);
            // Removal answers with a 302 back to Default.aspx, where the count has dropped to one.
            Assert.Equal(302, page.Redirect);
            Assert.Contains("Recipients (1)", page.Html);
            Assert.DoesNotContain("555-7002", page.Get("FxSelectedRecp.aspx").Html);
            Assert.Contains("555-7001", page.Html);

            // Eleven recipients fill a second page; the row checked there is the one removed.
            page.Post("btnBack").Post("ImgButtonManualEntry", image: true);
            // Ten more numbers are added, padded to two digits so the last ends in 8111. That
            // brings the list to eleven and spills onto a second grid page.
            for (int i = 2; i <= 11; i++) page.Post("ButtonAddManualRecipient", Set("TextBoxFax", "555-81" + i.ToString("00")));
            // Posts a GridView1 pager postback with argument Page$2 and no button, which shows the
            // second page.
            page.Post("ButtonViewRecp").Post(null, Set("__EVENTTARGET", "GridView1", "__EVENTARGUMENT", "Page$2"));
            string last = Regex.Match(page.Html, "name=\"([^\"]*chkSelect)\"[^>]*>(?:(?!</tr>).)*555-8111", RegexOptions.Singleline).Groups[1].Value;
            page.Post("btnRemove", Set(last, "on"));
            Assert.Contains("Recipients (10)", page.Html);
            Assert.Contains("555-7001", page.Get("FxSelectedRecp.aspx").Html);
            Assert.DoesNotContain("555-8111", page.Html);

            // A session that expired behind the sign-in starts a new list; compose asks to sign in again.
            page = SignIn().LoseSession().Get("FxAddressBookType.aspx").Post("ImgButtonManualEntry", image: true)
                .Post("ButtonAddManualRecipient", Set("TextBoxFax", "555-7003"));
            Assert.Contains("Recipient (1)", page.Html);
            Assert.EndsWith("/OAPI/Login.aspx", page.Post("ButtonBack").Url.AbsolutePath);
        }

        [Fact]
        public void ScanStart_StartsTheJobOnTheDeviceForItsSession_OtherwiseRefused()
        {
            // Without the device's SessionBegin for this session, the start is refused.
            var refused = SignIn().Post("ButtonContinue", Set("TextBoxFaxNumber", "555-9000")).Post("btnStart", image: true);
            Assert.Contains("Unable to start scan job", refused.Html);

            DeviceBeginsSession();
            // After SessionBegin the same flow reaches FxFaxOut. The logged StartJobRequest
            // carries the duplex choice, the settings left untouched on the page and application
            // number 1.
            var page = SignIn(page: "Default.aspx").Post("ButtonContinue", Set("TextBoxFaxNumber", "555-9000"))
                .Post("btnStart", Set("Sides", "rbtnDuplex"), image: true);
            Assert.EndsWith("FxFaxOut.aspx", page.Url.AbsolutePath);
            var job = StartJobLogged();
            Assert.Equal("TwoSided", (string)job["ScanSetting"]["Duplex"]["Value"]);
            Assert.Equal("Pdf", (string)job["ScanSetting"]["FileType"]["Value"]);
            Assert.Equal("FullColor", (string)job["ScanSetting"]["Color"]["Value"]);
            Assert.Equal("Dpi200x200", (string)job["ScanSetting"]["Resolution"]["Value"]);
            Assert.Equal(1, (int)job["ApplicationNo"]);
        }

        [Fact]
        public void FaxFlow_WritesTheFaxFileWithOptionsCoverPageAndEveryRecipient()
        {
            DeviceBeginsSession();
            // Options, a cover page and one manual recipient are set across several pages, and the
            // subject must survive the round trips back to compose.
            var page = SignIn().Post("ImgButtonFaxOptions", Set("TextBoxSubject", "Quarterly", "TextBoxNote", "See attached", "DropDownListPriority", "90"), image: true);
            page.Post("ButtonSave", Set("TextBoxBillingCode", "BC-7", "TextBoxSchedule", "2027-01-04 09:00", "TextBoxTracking", "TR-1",
                "TextBoxEmailNotify", "boss@acme.example", "CheckBoxNotifyOnSuccess", "on"));
            page.Post("ImgButtonCoverPages", image: true).Post("ButtonSelect", Set("RadioBtnCoverPages", "2"));
            page.Post("ImgButtonAddRecp", image: true).Post("ImgButtonManualEntry", image: true)
                .Post("ButtonAddManualRecipient", Set("TextBoxRecipientName", "Rita", "TextBoxCompanyName", "R Co", "TextBoxFax", "555-7001"))
                .Post("ButtonBack");
            Assert.Equal("Quarterly", page.Value("TextBoxSubject"));
            page.Post("ButtonContinue", Set("TextBoxFaxNumber", "555-9000", "TextBoxRecpName", "Quinn")).Post("btnStart", image: true);
            Assert.Contains("Fax submitted to server for processing.", page.Html);

            // The fax file is found through the JobTicketID of this session's logged
            // StartJobRequest.
            var fax = XDocument.Load(Path.Combine(FaxDir, (string)StartJobLogged()["JobTicketID"] + ".xml")).Root;
            Assert.Equal("101", (string)fax.Element("UserID"));
            Assert.Equal("Alice Anders", (string)fax.Element("SenderName"));
            Assert.Equal("Quarterly", (string)fax.Element("Subject"));
            Assert.Equal("See attached", (string)fax.Element("Notes"));
            Assert.Equal("90", (string)fax.Element("Priority"));
            Assert.Equal("BC-7", (string)fax.Element("Billing"));
            Assert.Equal("2027-01-04 09:00", (string)fax.Element("Schedule"));
            Assert.Equal("TR-1", (string)fax.Element("Tracking"));
            Assert.Equal("boss@acme.example", (string)fax.Element("NotifyEmail"));
            Assert.Equal("True", (string)fax.Element("MSS"));
            Assert.Equal("False", (string)fax.Element("MSF"));
            // Cover page choice 2 is written as Standard, and choosing one sets DefaultCP to
            // False.
            Assert.Equal("Standard", (string)fax.Element("CoverPage"));
            Assert.Equal("False", (string)fax.Element("DefaultCP"));
            // The address-book entry comes first, followed by the number typed on compose.
            Assert.Equal(new[] { "555-7001", "555-9000" }, fax.Element("Recipients").Elements("Recp").Select(r => (string)r.Element("FaxNumber")));
        }

        [Fact]
        public void FaxOut_WithoutCoverPageSetsTheDefaultFlags_AndReportsAMissingFolder()
        {
            DeviceBeginsSession();
            var page = SignIn().Post("ButtonContinue", Set("TextBoxFaxNumber", "555-9000")).Post("btnStart", image: true);
            var fax = XDocument.Load(Path.Combine(FaxDir, (string)StartJobLogged()["JobTicketID"] + ".xml")).Root;
            // With no cover page chosen, CoverPage is empty and both default flags are True.
            Assert.Equal("", (string)fax.Element("CoverPage"));
            Assert.Equal("True", (string)fax.Element("DefaultCP"));
            Assert.Equal("True", (string)fax.Element("DefaultNotification"));

            // With the fax folder moved away, reloading FxFaxOut renders a GenerateFaxXml error.
            // The finally block moves the folder back so later tests can still write fax files.
            Directory.Move(FaxDir, FaxDir + ".away");
            try
            {
                Assert.Contains("[GenerateFaxXml] Error:", page.Get("FxFaxOut.aspx").Html);
            }
            finally
            {
                Directory.Move(FaxDir + ".away", FaxDir);
            }
        }

        [Fact]
        public void WebService_StartsReportsAndStopsTheListeners()
        {
            // Two more free ports let all three listeners start together.
            int pull = TestConfig.FreePort(), typeD = TestConfig.FreePort();
            var started = Strings(TestConfig.Post(Service + "StartAllService", "scanBrowserPort=" + scanPort + "&pullPrintPort=" + pull + "&nativeTypeDPort=" + typeD
                + FtpAndSsl,
                "application/x-www-form-urlencoded").Body);
            // StartAllService answers with one message per listener, and each must report its
            // port.
            Assert.All(started, s => Assert.Contains("started to listen the port", s));
            Assert.Equal(new[] { "ServiceRunning", "ServiceRunning", "ServiceRunning" }, Strings(TestConfig.Post(Service + "CheckAllStatus", "", "application/x-www-form-urlencoded").Body));
            // The pull print listener answers PrintLimitNotify with 200.
            Assert.Equal(200, TestConfig.Post("http://127.0.0.1:" + pull + "/PrintLimitNotify", "{}").Status);

            // The stop reply is only parsed, so it must be well-formed XML. Status is then read
            // from CheckAllStatus.
            Strings(TestConfig.Post(Service + "StopAllService", "", "application/x-www-form-urlencoded").Body);
            Assert.Equal(new[] { "ServiceStopped", "ServiceStopped", "ServiceStopped" }, Strings(TestConfig.Post(Service + "CheckAllStatus", "", "application/x-www-form-urlencoded").Body));
        }
    }
}
