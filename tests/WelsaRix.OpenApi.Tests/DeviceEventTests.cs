/*
 * Drives the three listeners that OAPIService starts on free ports by POSTing device events as
 * JSON and checking the JSON answers. The requests the handlers send on to the device are not in
 * those answers, so the tests read them back from the device log by kind and session ID. xUnit
 * builds a new instance for each test, so every test gets its own service and ports. Dispose stops
 * all listeners, so a test's ports are released after it ends. The log is searched by session ID,
 * so each test uses session IDs that no other test uses.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using Newtonsoft.Json.Linq;
using OAPI37.WebServices;
using WelsaRix.OpenApi.Web.AppCode;
using Xunit;

namespace WelsaRix.OpenApi.Tests
{
    /// <summary>
    /// The web service and the device handlers: the listeners started through OAPIService, device events POSTed to them.
    /// </summary>
    public class DeviceEventTests : IDisposable
    {
        private readonly OAPIService service = new OAPIService();
        /// <summary>
        /// Three separate ports keep the listeners apart. StartAll passes them in the order scan,
        /// pull print, Type-D, and every status array below uses that same order.
        /// </summary>
        private readonly int scanPort = TestConfig.FreePort(), pullPort = TestConfig.FreePort(), typeDPort = TestConfig.FreePort();

        public void Dispose() => service.StopAllService();

        private string[] StartAll() => service.StartAllService(scanPort, pullPort, typeDPort, "127.0.0.1", 21, "/scan", "ftp", "pw", false, false, true, false);

        /// <summary>
        /// POSTs the request object as JSON to the path named after the event. Any status but 200
        /// fails the test with the body in the message. The answer must be JSON, or JObject.Parse
        /// throws.
        /// </summary>
        private static JObject Event(int port, string name, object request)
        {
            var answer = TestConfig.Post("http://127.0.0.1:" + port + "/" + name, JObject.FromObject(request).ToString());
            Assert.True(answer.Status == 200, name + ": " + answer.Body);
            return JObject.Parse(answer.Body);
        }

        /// <summary>Waits for the device's log line of a request kind and returns its data.</summary>
        public static JObject DeviceRequest(string kind, string sessionId)
        {
            // Polls up to 50 times, 100 ms apart, so for about five seconds, because the log line
            // may be written after the HTTP answer. Each pass rereads the whole log and keeps the
            // last match, so a repeated request for the same session gives the newest one.
            for (int i = 0; i < 50; i++)
            {
                // Backslashes become slashes, so a directory written with backslashes still
                // resolves on a platform that uses slashes.
                string log = Path.Combine(SDKServicePointManager.Log.OutputDirectory.Replace('\\', '/'), "sdk.log");
                // The kind is compared first, so only lines of the wanted kind are read for
                // data.request.SessionID. Every line must still parse as JSON.
                var line = File.Exists(log) ? File.ReadAllLines(log).Select(JObject.Parse)
                    .LastOrDefault(l => (string)l["kind"] == kind && (string)l["data"]["request"]["SessionID"] == sessionId) : null;
                if (line != null) return (JObject)line["data"];
                Thread.Sleep(100);
            }
            // Throws xUnit's own exception, so a timeout is reported as a test failure that names
            // the kind and the session.
            throw new Xunit.Sdk.XunitException("no " + kind + " logged for " + sessionId);
        }

        [Fact]
        public void ServiceStatusStartStopAndStartAgain()
        {
            // Before any start, all three listeners report stopped.
            Assert.Equal(new[] { "ServiceStopped", "ServiceStopped", "ServiceStopped" }, service.CheckAllStatus());
            string[] started = StartAll();
            Assert.Equal("WelsaRix OAPI Scan Service started to listen the port " + scanPort + ".", started[0]);
            Assert.Equal("WelsaRix OAPI PullPrint Service started to listen the port " + pullPort + ".", started[1]);
            Assert.Equal("WelsaRix OAPI Native Type-D Service started to listen the port " + typeDPort + ".", started[2]);
            Assert.Equal(new[] { "ServiceRunning", "ServiceRunning", "ServiceRunning" }, service.CheckAllStatus());
            // A second start while a listener is running leaves it as it is and reports that no
            // action was taken, instead of failing.
            Assert.Equal("WelsaRix OAPI Scan Service is currently running - No action taken", StartAll()[0]);

            service.StopAllService();
            Assert.False(service.ScanBrowserRunning() || service.PullPrintBrowserRunning() || service.NativeTypeDRunning());
            // Starting again on the same ports after StopAllService must succeed, so the stop has
            // to release them.
            Assert.All(StartAll(), r => Assert.Contains("started to listen", r));
            service.StopAllService();

            // A plain TcpListener holds the scan port, so the service cannot bind it. The test
            // expects the failure message and a scan listener that is not running. The finally
            // block frees the port again.
            var taken = new TcpListener(System.Net.IPAddress.Loopback, scanPort);
            taken.Start();
            try
            {
                Assert.Equal("Failed to start WelsaRix OAPI Scan Service", StartAll()[0]);
                Assert.False(service.ScanBrowserRunning());
            }
            finally
            {
                taken.Stop();
            }
        }

        [Fact]
        public void ScanBrowser_JobStartConfirmStartsTheScanJobForTheSession()
        {
            StartAll();
            // The color and resolution set here must come back in the StartJobRequest that the
            // handler sends for the session.
            ScanBrowserService.Instance.UpdateScanSetting("Pdf", "GrayScale", "Dpi300x300");
            // SessionBegin brings application number 7, which the job request must repeat.
            Assert.True((bool)Event(scanPort, "SessionBegin", new { SessionID = "D1", ApplicationNo = 7 })["Result"]);
            Assert.True((bool)Event(scanPort, "JobStartConfirm", new { SessionID = "D1" })["Result"]);

            // The job request is read from the device log, and its accepted flag must be true.
            var job = DeviceRequest("request:StartJobRequest", "D1");
            Assert.True((bool)job["accepted"]);
            Assert.Equal(7, (int)job["request"]["ApplicationNo"]);
            Assert.Equal("GrayScale", (string)job["request"]["ScanSetting"]["Color"]["Value"]);
            Assert.Equal("Dpi300x300", (string)job["request"]["ScanSetting"]["Resolution"]["Value"]);
            Assert.Equal("/scan", (string)job["request"]["ImageTransferSetting"]["Directory"]);

            // The transfer answer must carry the user name and port that StartAll configured.
            var transfer = Event(scanPort, "ImageTransferSettingRequest", new { SessionID = "D1" });
            Assert.Equal("ftp", (string)transfer["ImageTransferSetting"]["UserName"]);
            Assert.Equal(21, (int)transfer["ImageTransferSetting"]["PortNo"]);

            // ScanJobEnd returns false for a session the service never saw and true for the live
            // one. It returns false again once SessionEnd has removed that session.
            Assert.False(ScanBrowserService.Instance.ScanJobEnd("127.0.0.1", "no-such-session", 7));
            Assert.True(ScanBrowserService.Instance.ScanJobEnd("127.0.0.1", "D1", 7));
            Event(scanPort, "SessionEnd", new { SessionID = "D1" });
            Assert.False(ScanBrowserService.Instance.ScanJobEnd("127.0.0.1", "D1", 7));
        }

        [Fact]
        public void NativeTypeD_AnswersThePanelScreensAndThePublicUser()
        {
            StartAll();
            // Two sessions with different MfpNode values show that the welcome title is taken from
            // the requesting session's own node, not from the last session begun.
            Event(typeDPort, "SessionBegin", new { SessionID = "D2", ApplicationNo = 3, MfpNode = "node-7" });
            Event(typeDPort, "SessionBegin", new { SessionID = "D2b", ApplicationNo = 3, MfpNode = "node-9" });

            var initial = Event(typeDPort, "InitialPanelScreenRequest", new { SessionID = "D2", UserName = "Public", IsAfterAuthentication = false });
            Assert.Equal("JobTicketScr001", (string)initial["PanelScreen"]["ID"]);
            Assert.Equal("Welcome , node-7", (string)initial["PanelScreen"]["Title"]);

            var tickets = Event(typeDPort, "JobTicketScreenItemsRequest", new { SessionID = "D2", ScreenID = "JobTicketScr001" });
            Assert.Equal("JobScanTypeD", (string)tickets["JobTicketObjects"][0]["ID"]);
            Assert.Equal("CustScr001", (string)tickets["JobTicketObjects"][0]["CustomSetting"]["NextScreenID"]);

            // Choosing the JobScanTypeD ticket must lead to CustScr001, the next-screen ID that
            // the ticket list announced.
            var next = Event(typeDPort, "PanelScreenRequest", new { SessionID = "D2", EventSource = new { ScreenID = "JobTicketScr001", ControlID = "JobScanTypeD" } });
            Assert.Equal("CustScr001", (string)next["PanelScreen"]["ID"]);

            // The input controls come in a fixed order. The third one, UserName, is filled in with
            // the user name from the request.
            var custom = Event(typeDPort, "CustomSettingScreenItemsRequest", new { SessionID = "D2", ScreenID = "CustScr001", UserName = "alice" });
            Assert.Equal(new[] { "FaxNumber", "RecpName", "UserName" }, custom["InputControls"].Select(c => (string)c["ID"]));
            Assert.Equal("alice", (string)custom["InputControls"][2]["Text"]);

            // The Public user is accepted without a password and gets a fixed user ID. A named
            // user is refused with a wrong password and accepted with the right one.
            var auth = Event(typeDPort, "ApplicationAuthenticate", new { SessionID = "D2", UserName = "Public", LoginID = "x" });
            Assert.Equal("30000", (string)auth["UserID"]);
            Assert.True((bool)auth["Result"]);
            Assert.False((bool)Event(typeDPort, "ApplicationAuthenticate", new { SessionID = "D2", UserName = "alice", LoginID = "alice", Password = "wrong" })["Result"]);
            Assert.True((bool)Event(typeDPort, "ApplicationAuthenticate", new { SessionID = "D2", UserName = "alice", LoginID = "alice", Password = "alice123" })["Result"]);
        }

        [Fact]
        public void PullPrint_JobStartConfirmSendsTheChosenSettingsOrTheDefaults()
        {
            StartAll();
            // PrintLimitNotify has no session ID; the test only needs its Result to be true.
            Assert.True((bool)Event(pullPort, "PrintLimitNotify", new { PrintLimit = new { AllowColorPrint = true, AllowMonochromePrint = false } })["Result"]);

            Event(pullPort, "SessionBegin", new { SessionID = "D3a", ApplicationNo = 2, ApplicationID = "FXCPullPrintBrowser" });
            // Settings chosen on the print-setting screen are kept for that session and must
            // appear in its StartJobRequest.
            Event(pullPort, "PrintSettingScreenClose", new { SessionID = "D3a", PrintSetting = new { Copies = 3, Color = new { Value = "Color" } } });
            Event(pullPort, "JobStartConfirm", new { SessionID = "D3a" });
            var chosen = DeviceRequest("request:StartJobRequest", "D3a");
            Assert.True((bool)chosen["accepted"]);
            Assert.Equal(3, (int)chosen["request"]["PrintSetting"]["Copies"]);
            Assert.Equal("Color", (string)chosen["request"]["PrintSetting"]["Color"]["Value"]);

            Event(pullPort, "SessionBegin", new { SessionID = "D3b", ApplicationNo = 2, ApplicationID = "FXCPullPrintBrowser" });
            // Session D3b chose nothing, so its job request must carry the defaults: one copy,
            // monochrome and duplex.
            Event(pullPort, "JobStartConfirm", new { SessionID = "D3b" });
            var defaults = DeviceRequest("request:StartJobRequest", "D3b");
            Assert.Equal(1, (int)defaults["request"]["PrintSetting"]["Copies"]);
            Assert.Equal("Monochrome", (string)defaults["request"]["PrintSetting"]["Color"]["Value"]);
            Assert.Equal("Duplex", (string)defaults["request"]["PrintSetting"]["Duplex"]["Value"]);

            // No page of this version stores a file to send; the device's JobStart is still answered.
            Assert.True((bool)Event(pullPort, "JobStart", new { SessionID = "D3b", UserID = "alice", PjlCommands = "" })["Result"]);
        }

        [Fact]
        public void NativeTypeD_AddressBookSearchListsTheUsersDomainAndVisibleContacts()
        {
            StartAll();
            // Local helper that builds a search on the FaxNumber control of CustScr001 for a given
            // user and keyword.
            object Search(string user, string keyword) => new { SessionID = "D2s", UserName = user, Keyword = keyword, EventSource = new { ScreenID = "CustScr001", ControlID = "FaxNumber" } };
            // The results depend on the searching user. The first user's search lists that user's
            // private contact along with shared and domain contacts. The second user's keyword
            // finds only that user's own private contact. Each entry shows the name followed by
            // the number in brackets.
            var found = Event(typeDPort, "SearchSelectionListItemsRequest", Search("alice", "555-200"));
            Assert.Equal(new[] { "Dave Private[555-2001]", "Frank Shared[555-2003]", "Grace Domain[555-2004]" },
                found["Selections"].Select(s => (string)s["Name"]));
            // TotalLength counts the matches, here the same three as the selections returned.
            Assert.Equal(3, (int)found["TotalLength"]);
            Assert.Equal(new[] { "Erin Private[555-2002]" }, Event(typeDPort, "SearchSelectionListItemsRequest", Search("bob", "private"))["Selections"].Select(s => (string)s["Name"]));

            // A keyword that matches nothing still gets a 200 answer, with an empty Selections
            // array.
            var none = Event(typeDPort, "SearchSelectionListItemsRequest", Search("alice", "nobody-by-this-name"));
            Assert.Empty(none["Selections"]);
        }
    }
}
