/*
 * Tests exercise SetupManager and MFPConfig against a device answering on the local host, with a
 * second address where no device answers so the fallback results can be checked. QueryMFP fills
 * model, MAC address, port and per-function version data in place. The admin calls return either a
 * StatusInfo or a bool, and each must fail for a bad password or for the other address. Discovery
 * and power events arrive asynchronously, so a ManualResetEventSlim lets the test wait for the
 * handler. The power-event test also watches the SDK log grow and resends UDP datagrams until a
 * listener picks one up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using WelsaRix.OpenApi.CommonLib;
using Xunit;

namespace WelsaRix.OpenApi.Tests
{
    /// <summary>SetupManager and MFPConfig.QueryMFP against the SDK stand-in's device.</summary>
    public class SetupTests
    {
        /// <summary>
        /// An address with no device answering, so every call aimed at it is expected to fall back
        /// or fail.
        /// </summary>
        private const string OtherAddress = "192.0.2.10";

        [Fact]
        public void QueryMFP_ReadsTheDeviceAndKeepsDefaultsElsewhere()
        {
            // Address is set before QueryMFP because the query reaches the device through it.
            var mfp = new MFPConfig { Address = "127.0.0.1" };
            mfp.QueryMFP();
            Assert.Equal("KONICA MINOLTA bizhub C458", mfp.Model);
            Assert.Equal("bizhub C458", mfp.DisplayModel);
            Assert.Equal("00206b123456", mfp.MACAddress);
            Assert.Equal(50003, mfp.Port);
            // The device reports three Setup versions, and Highest is 4.09, the largest of them.
            Assert.Equal(4.09, mfp.FunctionVersion.Setup.Highest);
            Assert.Equal(new List<double> { 2.0, 4.0, 4.09 }, mfp.FunctionVersion.Setup.List);
            // The Scan with Browser version comes back as two separate integers, major 4 and minor
            // 9.
            Assert.Equal(4, mfp.FunctionVersion.ScanWithBrowser.Major);
            Assert.Equal(9, mfp.FunctionVersion.ScanWithBrowser.Minor);
            // Browser Launcher 1.10 is above 1.9, and keeps its minor of 10.
            Assert.Equal((1, 10), (mfp.FunctionVersion.BrowserLauncher.Major, mfp.FunctionVersion.BrowserLauncher.Minor));

            // No device answers here, so Model stays "Unknown" and Setup.Highest stays 0.0.
            var remote = new MFPConfig { Address = OtherAddress };
            remote.QueryMFP();
            Assert.Equal("Unknown", remote.Model);
            Assert.Equal(0.0, remote.FunctionVersion.Setup.Highest);
        }

        [Fact]
        public void AdminCalls_RefuseAWrongPasswordWithTheNackAndAnotherAddress()
        {
            var setup = new SetupManager(ApplicationType.ScanBrowser, "4.0");
            // MfpLogin reports through StatusInfo.Result, and the three trailing arguments are
            // passed empty here.
            Assert.True(setup.MfpLogin("127.0.0.1", "12345678", "", "").Result);
            // A wrong password gives Result false, and ErrorInfo carries the device's Nack text
            // with its AuthenticationError reason.
            StatusInfo wrong = setup.MfpLogin("127.0.0.1", "wrong", "", "");
            Assert.False(wrong.Result);
            Assert.Contains("MFP returned Nack Response in Login. AuthenticationError", wrong.ErrorInfo);
            // The right password still fails against the address with no device, and so does
            // GetDeviceDescription, whose out value is discarded.
            Assert.False(setup.MfpLogin(OtherAddress, "12345678", "", "").Result);
            Assert.False(setup.GetDeviceDescription(OtherAddress, out _).Result);

            var app = new AppConfig();
            // The static AdminLogin and AdminLogout take an AppConfig and return plain bools. A
            // refused login comes first, then a good login followed by logout.
            Assert.False(SetupManager.AdminLogin("127.0.0.1", "wrong", app));
            Assert.True(SetupManager.AdminLogin("127.0.0.1", "12345678", app));
            Assert.True(SetupManager.AdminLogout("127.0.0.1", app));
        }

        [Fact]
        public void SetupVersion_FollowsTheServiceTypeAndVersion()
        {
            // SetupFunctionVersion is derived from the type and version. Scan Browser 3.6 becomes
            // 3.7, while 4.9 passes through. Pull Print Browser and Scan Type D give 4.0 whatever
            // version is passed, Setup keeps its own, and the Authentication Browser gives "0".
            Assert.Equal("3.7", new SetupManager(ApplicationType.ScanBrowser, "3.6").SetupFunctionVersion);
            Assert.Equal("4.9", new SetupManager(ApplicationType.ScanBrowser, "4.9").SetupFunctionVersion);
            Assert.Equal("4.0", new SetupManager(ApplicationType.PullPrintBrowser, "4.9").SetupFunctionVersion);
            Assert.Equal("4.2", new SetupManager(ApplicationType.Setup, "4.2").SetupFunctionVersion);
            Assert.Equal("4.0", new SetupManager(ApplicationType.ScanTypeD, "9.9").SetupFunctionVersion);
            Assert.Equal("0", new SetupManager(ApplicationType.AuthenticationBrowser, "1.0").SetupFunctionVersion);
            // ToApplicationTypeString maps a numeric code string to a display name, and returns
            // null for a code it does not know.
            Assert.Equal("Scan Browser", SetupManager.ToApplicationTypeString("8"));
            Assert.Null(SetupManager.ToApplicationTypeString("99"));
        }

        [Fact]
        public void Search_EndNotificationListsTheDeviceWithItsVersionSupport()
        {
            // The helper subscribes to SearchEndNotify, starts the search and blocks until the end
            // notification. It copies each found device's address, product name and
            // version-support flag.
            List<(string Ip, string Product, bool Supported)> Search(SetupManager setup)
            {
                var found = new List<(string, string, bool)>();
                var done = new ManualResetEventSlim();
                setup.SearchEndNotify = (s, e) =>
                {
                    foreach (var m in e.MfpList) found.Add((m.IPAddress, m.ProductName, m.IsVersionSupported));
                    done.Set();
                };
                setup.StartUPnPSearch();
                // If no end notification arrives within 10000 ms, the assertion fails the test
                // instead of hanging it.
                Assert.True(done.Wait(10000));
                return found;
            }
            // Scan Browser at 4.0 finds exactly one device, and that device supports the version.
            Assert.Equal(new[] { ("127.0.0.1", "KONICA MINOLTA bizhub C458", true) }, Search(new SetupManager(ApplicationType.ScanBrowser, "4.0")));

            // Setup 3.6 is not on the device, so the same device is listed as unsupported.
            Assert.False(Search(new SetupManager(ApplicationType.Setup, "3.6"))[0].Supported);

            // The authentication browser's manager (service version 1.0) takes any Setup version.
            Assert.Equal(new[] { ("127.0.0.1", "KONICA MINOLTA bizhub C458", true) }, Search(new SetupManager(ApplicationType.AuthenticationBrowser)));
        }

        [Fact]
        public void PowerEvents_AreHandledWithoutAHandlerAndReachOneOnceSet()
        {
            var setup = new SetupManager(ApplicationType.ScanBrowser, "4.0");
            // The log's current length is recorded so only text written after this point is
            // inspected. A missing file counts as length 0.
            string log = Path.Combine(SDKServicePointManager.Log.OutputDirectory, "sdk.log");
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;
            setup.StartListeningCommonEvent();
            try
            {
                // Other listeners (this process's, the site's) may share the port; each new sender
                // port can reach another one, so a few tries reach this manager.
                string added = "";
                // Up to 20 rounds, 250 ms apart, run until the new part of the log shows an
                // Advertise event.
                for (int i = 0; i < 20 && !added.Contains("\"eventName\":\"Advertise\""); i++)
                {
                    Send("alive 127.0.0.1");
                    Thread.Sleep(250);
                    added = File.ReadAllText(log).Substring((int)before);
                }
                Assert.Contains("\"eventName\":\"Advertise\"", added);
                // No handler is attached yet, so this checks that an event without one is logged
                // and produces no handlerError.
                Assert.DoesNotContain("handlerError", added);

                var events = new List<(string, bool)>();
                var got = new ManualResetEventSlim();
                // Once this handler is attached, a byebye datagram should reach it with the
                // device's address and PowerStatus false.
                setup.MfpPowerStausChangedNotify = (s, e) => { events.Add((e.IPAddress, e.PowerStatus)); got.Set(); };
                for (int i = 0; i < 20 && !got.IsSet; i++)
                {
                    Send("byebye 127.0.0.1");
                    got.Wait(250);
                }
                Assert.Equal(("127.0.0.1", false), events[0]);
            }
            finally
            {
                // Listening stops in finally, so the listener is released even when an assertion
                // throws.
                setup.StopListeningCommonEvent();
            }
        }

        /// <summary>
        /// Sends the text as one ASCII UDP datagram to port 1900 on the local host. Each call opens
        /// a new UdpClient and so uses a fresh sender port.
        /// </summary>
        private static void Send(string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            using (var udp = new UdpClient()) udp.Send(data, data.Length, "127.0.0.1", 1900);
        }
    }
}
