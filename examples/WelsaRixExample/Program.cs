/*
 * Console walkthrough. It gets a bearer token with the FxcUser credentials and sends one fax with
 * that token through FxFax. It then queries the MFP at MfpAddress and runs the SetupManager calls
 * one after another, printing one line per call. Instance calls return a StatusInfo that Print
 * formats, while the static calls print their own return values. QueryMFP must run before its
 * FunctionVersion values are copied into the AppConfig. The UDP power-event check comes last.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.AppRequests;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqSetDeviceSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ResGetDeviceSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ResConfirmNS;
using WelsaRix.OpenApi.CommonLib;

namespace WelsaRix.OpenApi.Example
{
    /// <summary>
    /// Runs the common library once against the FXC server and an MFP (the FXC replacement and the
    /// SDK stand-in here), printing what each call returns. Settings: App.config.
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// App.config appSettings are read by key throughout; a missing key gives null.
        /// </summary>
        private static readonly NameValueCollection Settings = ConfigurationManager.AppSettings;

        private static void Main()
        {
            string ip = Settings["MfpAddress"];
            string admin = Settings["AdminPassword"];
            // These empty strings are passed as the user and password to every SetupManager call
            // below.
            string user = string.Empty, password = string.Empty; // the device's OpenAPI login: none set
            string dir = AppDomain.CurrentDomain.BaseDirectory;

            // A token from the FXC server, then a fax through FxFax.Send
            OAuth.Response token = GetToken();
            // Only the first eight characters of the token are printed; a shorter token makes
            // Substring throw.
            Console.WriteLine("POST /token ({0}): {1} token {2}..., expires in {3} s", Settings["FxcUser"], token.TokenType, token.AccessToken.Substring(0, 8), token.ExpiresIn);
            var recipients = new List<FxRecipient> { new FxRecipient("Bob", "Beta Co", "5551234", "", "", false) };
            var documents = new List<AttachDoc> { new AttachDoc { CoverPageName = "Standard", CoverPagePath = "CoverPages/Standard.pdf" } };
            string messageId = new FxFax(token.AccessToken).Send(Settings["FxcUser"], "Alice", "Alpha Co", "Example fax", "Sent by the example",
                "", 50, "", false, false, false, true, true, documents, recipients, "EX-1");
            Console.WriteLine("FxFax.Send: message id " + messageId);

            // What the MFP is and which function versions it offers
            var mfp = new MFPConfig { Address = ip };
            // Fills the model, port, SSL and FunctionVersion values read below, so it has to run
            // before line app.SetupFunctionVersion copies FunctionVersion.Setup and
            // FunctionVersion.ScanWithBrowser into the AppConfig.
            mfp.QueryMFP();
            Console.WriteLine("MFPConfig.QueryMFP: {0} ({1}), MAC {2}, port {3} SSL {4}, Setup {5}.{6} (of {7}), Scan with Browser {8}.{9}",
                mfp.Model, mfp.DisplayModel, mfp.MACAddress, mfp.Port, mfp.SSL, mfp.FunctionVersion.Setup.Major, mfp.FunctionVersion.Setup.Minor,
                string.Join(" ", mfp.FunctionVersion.Setup.List.Select(v => v.ToString("0.00"))), mfp.FunctionVersion.ScanWithBrowser.Major, mfp.FunctionVersion.ScanWithBrowser.Minor);

            // Setup operations, as a Scan Browser (4.0) application
            var setup = new SetupManager(ApplicationType.ScanBrowser, "4.0");
            var app = new AppConfig { Name = "WelsaRix Fax", ID = "FXCSTABrowser" };
            app.SetupFunctionVersion = mfp.FunctionVersion.Setup;
            app.AppFunctionVersion = mfp.FunctionVersion.ScanWithBrowser;

            var found = new List<SearchMfpInfo>();
            // SearchEndNotify sets this event so that the main thread can wait for the search to
            // finish.
            var searchEnd = new ManualResetEvent(false);
            // A null MfpList adds nothing, but the event is still set so that the wait ends.
            setup.SearchEndNotify = (s, e) => { if (e.MfpList != null) found.AddRange(e.MfpList); searchEnd.Set(); };
            setup.StartUPnPSearch();
            // WaitOne returns false after 30000 ms. That is printed as "timed out", followed by
            // whatever was found up to then.
            Console.WriteLine("StartUPnPSearch -> SearchEndNotify: {0}, found {1}", searchEnd.WaitOne(30000) ? "ended" : "timed out",
                string.Join("; ", found.Select(m => m.IPAddress + " " + m.ProductName + ", version supported " + m.IsVersionSupported)));

            // Each out value is read only inside its detail lambda, and Print calls that lambda
            // only when Result is true, so a failed call never reads the out value.
            StatusInfo st = setup.GetDeviceDescription(ip, out var description);
            Print("GetDeviceDescription", st, () => description.Configuration.DeviceConfiguration.ProductName + ", " + description.device.UDN
                + ", " + description.External.FunctionInfoList.FunctionInfo.Length + " functions");
            st = setup.GetDeviceInformation(ip, user, password, out var info);
            Print("GetDeviceInformation", st, () => info.ProductName + ", MAC " + info.MacAddress + ", " + info.IPAddress);

            Print("MfpLogin", setup.MfpLogin(ip, admin, user, password));
            // Passes "wrong-password" as the admin password, so this line shows how Print reports
            // a failed call.
            Print("MfpLogin (wrong password)", setup.MfpLogin(ip, "wrong-password", user, password));
            Print("MfpLogout", setup.MfpLogout(ip, admin, user, password));
            // The static calls take the AppConfig instead of the user and password. Their return
            // values are printed directly rather than through Print.
            Console.WriteLine("AdminLogin (static): " + SetupManager.AdminLogin(ip, admin, app));
            Console.WriteLine("AdminLogout (static): " + SetupManager.AdminLogout(ip, app));
            Print("CheckDeviceAvailability", setup.CheckDeviceAvailability(ip, admin, user, password));

            st = setup.GetApplicationList(ip, user, password, out var apps);
            Print("GetApplicationList", st, () => string.Join("; ", apps.Select(a => a.No + " " + a.ID + " (" + SetupManager.ToApplicationTypeString(a.Type.ToString()) + ")")));
            // Asks for application number 1; a null result prints "null" instead of the fields.
            ApplicationSettingInfo details = SetupManager.GetApplicationDetails(ip, admin, app, 1);
            Console.WriteLine("GetApplicationDetails (No 1): " + (details == null ? "null" : details.ID + ", " + details.Name + ", " + details.Url));
            Console.WriteLine("AppIsRegistered ({0}): {1}", app.Name, SetupManager.AppIsRegistered(ip, app));

            st = setup.GetApplicationButtonName(ip, admin, user, password, out string buttonName);
            Print("GetApplicationButtonName", st, () => "'" + buttonName + "'");
            Print("SetApplicationButtonName 'WelsaRix'", setup.SetApplicationButtonName(ip, admin, "WelsaRix", user, password));

            st = setup.GetBrowserSetting(ip, admin, user, password, out var browser);
            Print("GetBrowserSetting", st, () => "JavaScript " + browser.JavaScript + ", Cookie " + browser.Cookie + ", Cache " + browser.Cache);
            // The certificate path is joined to the program's base directory. The certificateId
            // returned here is passed to the delete below, cast from long to int.
            st = setup.SetBrowserCertificate(ip, admin, CertificateType.CA, "", Path.Combine(dir, Settings["CertificateFile"]), user, password, out long certificateId);
            Print("SetBrowserCertificate (CA, " + Settings["CertificateFile"] + ")", st, () => "certificate id " + certificateId);
            st = setup.GetBrowserCertificateList(ip, admin, user, password, CertificateType.CA, out var certificates);
            Print("GetBrowserCertificateList (CA)", st, () => string.Join("; ", certificates.Select(c => c.ID + " " + c.Subject + " until " + c.NotAfter.ToString("yyyy-MM-dd"))));
            Print("DeleteBrowserCertificate " + certificateId, setup.DeleteBrowserCertificate(ip, admin, (int)certificateId, user, password));

            var confirm = new ResConfirm();
            st = setup.ConfirmJobLogMemoryStatus(ip, admin, 1, 1, user, password, ref confirm);
            Print("ConfirmJobLogMemoryStatus (No 1)", st, () => "memory " + confirm.MemoryStatus.Status + ", " + confirm.MemoryStatus.UsedPercent + "% used");
            // The request carries only a JobLogSetting. GetJobLogSetting then reads it back with
            // the "JobLog" key to show what the device reports.
            var jobLog = new ReqSetDeviceSetting { JobLogSetting = new JobLogSetting { Enable = true, Overwrite = true } };
            Print("SetJobLogSettings (Enable, Overwrite)", setup.SetJobLogSettings(ip, admin, jobLog, user, password));
            var jobLogNow = new ResGetDeviceSetting();
            st = setup.GetJobLogSetting(ip, admin, "JobLog", user, password, ref jobLogNow);
            Print("GetJobLogSetting", st, () => "Enable " + jobLogNow.JobLogSetting.Enable + ", Overwrite " + jobLogNow.JobLogSetting.Overwrite);

            Print("ChangeAuthentication", setup.ChangeAuthentication(ip, admin, false, true, false, user, password, ApplicationType.ScanBrowser));
            Console.WriteLine("SetIcon ({0}): {1}", Settings["IconFile"], SetupManager.SetIcon(ip, admin, app, new SetApplicationLogoIconRequest(), Path.Combine(dir, Settings["IconFile"])));
            Print("DeleteApplication (No 2)", setup.DeleteApplication(ip, admin, 2, user, password));
            // Returns the deleted name and sets an error text, which is printed only when it is
            // not empty.
            string deleted = SetupManager.DeleteApplication(ip, admin, app, 3, out string error);
            Console.WriteLine("DeleteApplication (static, No 3): deleted '{0}'{1}", deleted, error == "" ? "" : ", " + error);
            Console.WriteLine("RebootMFP: " + SetupManager.RebootMFP(ip, admin, app));

            // The device announces its power changes by UDP to port 1900 ("byebye <ip>", "alive <ip>").
            var events = new List<string>();
            // Counted down once per power event, so Wait returns true only after both datagrams
            // have been reported.
            var twoEvents = new CountdownEvent(2);
            // events is locked on each add because both this handler and the main thread's print
            // use the list.
            setup.MfpPowerStausChangedNotify = (s, e) => { lock (events) events.Add(e.IPAddress + " power " + (e.PowerStatus ? "on" : "off")); twoEvents.Signal(); };
            setup.StartListeningCommonEvent();
            using (var udp = new UdpClient())
                foreach (string datagram in new[] { "byebye " + ip, "alive " + ip })
                    udp.Send(Encoding.ASCII.GetBytes(datagram), datagram.Length, "127.0.0.1", 1900);
            // Waits at most 5000 ms. Listening is stopped either way, and the events seen so far
            // are printed, with "(timed out)" if fewer than two arrived.
            bool both = twoEvents.Wait(5000);
            setup.StopListeningCommonEvent();
            Console.WriteLine("MfpPowerStausChangedNotify: {0}{1}", string.Join("; ", events), both ? "" : " (timed out)");
        }

        /// <summary>A bearer token from the FXC server's /token (answer: the OAuth.Response shape).</summary>
        private static OAuth.Response GetToken()
        {
            using (var web = new WebClient())
            {
                // Password-grant form fields; UploadValues sends them as a form-encoded POST.
                var form = new NameValueCollection { { "username", Settings["FxcUser"] }, { "password", Settings["FxcPassword"] }, { "grant_type", "password" } };
                // An error status such as a rejected login makes UploadValues throw a
                // WebException, which nothing here catches.
                string json = Encoding.UTF8.GetString(web.UploadValues(Settings["FxcTokenUrl"], form));
                return JsonConvert.DeserializeObject<OAuth.Response>(json);
            }
        }

        /// <summary>One line: the call, its Result, then the detail or the ErrorInfo.</summary>
        private static void Print(string call, StatusInfo status, Func<string> detail = null)
        {
            // On failure, ErrorInfo is flattened to one line: it is split on CR and LF, empty
            // pieces are dropped, and each piece is trimmed and joined with spaces. "Login
            // failed\r\n  code 5" prints ", Login failed code 5". A null ErrorInfo leaves just ",
            // ".
            string rest = status.Result
                ? (detail == null ? "" : ", " + detail())
                : ", " + string.Join(" ", (status.ErrorInfo ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
            Console.WriteLine("{0}: Result {1}{2}", call, status.Result, rest);
        }
    }
}
