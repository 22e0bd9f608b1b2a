// Stand-in for the KONICA MINOLTA OpenAPI SDK (written from the project's calls, not the maker's SDK).
// Setup facade: MainControlManagerFacade runs Setup operations against the stand-in device (device
// info, admin login/logout, alive check, application list and delete, browser setting, browser
// certificates, application button name). Result Normal; otherwise LastConnectionError holds a Nack
// (wrong admin password, unknown application/certificate, bad parameter) or a Fault (no device at the
// address, wrong port/SSL). Operations that need the admin always check the password; the others
// check it when one was given. Changes stay in memory for the process.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceInfoNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.StatusInfoNS;

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade
{
    public enum ConnectionResult { Normal, Nack, Fault }

    public enum LogLevel { Off, Error, Warn, Info, Debug }

    public enum SetupFunctionVersionType
    {
        Auto, Ver2_0, Ver2_1, Ver3_5, Ver3_6, Ver3_7, Ver3_8, Ver4_0, Ver4_1, Ver4_2, Ver4_5, Ver4_6,
        Ver4_7, Ver4_8, Ver4_9, Ver4_10, Ver4_11, Ver4_12, Ver4_13, Ver5_0, Ver5_1, Ver5_2,
    }

    public class MainControlManagerFacade
    {
        private readonly string ip;
        private SetupFunctionVersionType version;
        private int? port;
        private bool ssl;
        private string adminPassword;

        public MainControlManagerFacade(string ipAddress) { ip = ipAddress; }

        public DeviceInfo DeviceInfo { get; private set; }

        /// <summary>The last refusal (TotalStatus "1" with no entries before any refusal).</summary>
        public StatusInfo LastConnectionError { get; private set; } = new StatusInfo();

        public void InitCommonLibrarySetting(LogLevel level, string outputFolder) { }

        public void InitDeviceCommunicationSetting(SetupFunctionVersionType functionVersion, int portNo, int timeout, bool useSsl,
            string openApiUserName, string openApiPassword, string adminUserName, string adminUserPassword)
        {
            version = functionVersion;
            port = portNo;
            ssl = useSsl;
            adminPassword = adminUserPassword;
        }

        private ConnectionResult Run(string process, bool needsAdmin, object request, Action<DeviceData> action)
        {
            DeviceNackException refusal = Device.Run(ip, process, new { version = version.ToString(), request }, needsAdmin || adminPassword != null, adminPassword, d =>
            {
                if (port.HasValue && (port.Value != d.OpenApiPort || ssl != d.OpenApiSsl))
                    throw new DeviceNackException(Device.Unreachable, "The device's OpenAPI does not answer at port " + port + (ssl ? " (SSL)." : "."));
                action(d);
            });
            if (refusal == null) return ConnectionResult.Normal;
            LastConnectionError = StatusInfo.From(process, refusal);
            return refusal.Code == Device.Unreachable ? ConnectionResult.Fault : ConnectionResult.Nack;
        }

        public ConnectionResult GetDeviceInfo()
        {
            DeviceInfo info = null;
            ConnectionResult r = Run("GetDeviceInfo", false, null, d =>
                info = new DeviceInfo { ProductName = d.ProductName, MacAddress = Device.MacAddress, IPAddress = ip });
            DeviceInfo = info;
            return r;
        }

        public ConnectionResult Login() { return Run("Login", true, null, d => { }); }

        public ConnectionResult Logout() { return Run("Logout", true, null, d => { }); }

        public ConnectionResult IsDeviceAlive() { return Run("IsDeviceAlive", false, null, d => { }); }

        public ConnectionResult GetApplicationList(out ApplicationInfoCollection applicationList)
        {
            ApplicationInfoCollection list = null;
            ConnectionResult r = Run("GetApplicationList", false, null, d =>
            {
                list = new ApplicationInfoCollection();
                list.AddRange(d.Applications.Select(a => new ApplicationInfo { No = a.No, ID = a.ID, Name = a.Name, Type = a.Type }));
            });
            applicationList = list;
            return r;
        }

        public ConnectionResult DeleteApplication(int applicationNo)
        {
            return Run("DeleteApplication", true, new { applicationNo }, d => d.Applications.Remove(Device.FindApplication(d, applicationNo)));
        }

        public ConnectionResult GetBrowserSetting(out BrowserSetting browserSetting)
        {
            BrowserSetting result = null;
            ConnectionResult r = Run("GetBrowserSetting", true, null, d =>
                result = new BrowserSetting { JavaScript = d.BrowserSetting.JavaScript, Cookie = d.BrowserSetting.Cookie, Cache = d.BrowserSetting.Cache });
            browserSetting = result;
            return r;
        }

        public ConnectionResult GetExternalAppsButtonName(out string buttonName)
        {
            string name = null;
            ConnectionResult r = Run("GetExternalAppsButtonName", true, null, d => name = d.ButtonName);
            buttonName = name;
            return r;
        }

        public ConnectionResult SetExternalAppsButtonName(string buttonName)
        {
            return Run("SetExternalAppsButtonName", true, new { buttonName }, d =>
            {
                if (string.IsNullOrEmpty(buttonName)) throw new DeviceNackException("InvalidParameter", "The button name is empty.");
                d.ButtonName = buttonName;
            });
        }

        /// <summary>Registers a certificate (DER/PEM, or PKCS#12 with its password); unreadable data or a wrong password is a Nack.</summary>
        public ConnectionResult SetBrowserCertificate(CertificateType certificateType, string password, Stream certificate, out long certificateID)
        {
            byte[] bytes;
            using (MemoryStream copy = new MemoryStream())
            {
                certificate?.CopyTo(copy);
                bytes = copy.ToArray();
            }
            long id = 0;
            ConnectionResult r = Run("SetBrowserCertificate", true, new { certificateType = certificateType.ToString(), size = bytes.Length }, d =>
            {
                X509Certificate2 cert;
                try { cert = string.IsNullOrEmpty(password) ? new X509Certificate2(bytes) : new X509Certificate2(bytes, password); }
                catch (Exception ex) { throw new DeviceNackException("InvalidCertificate", "The certificate cannot be read: " + ex.Message); }
                id = d.Certificates.Count == 0 ? 1 : d.Certificates.Max(c => c.ID) + 1;
                d.Certificates.Add(new DeviceCertificate { ID = id, Type = certificateType.ToString(), Subject = cert.Subject, NotAfter = cert.NotAfter });
            });
            certificateID = id;
            return r;
        }

        public ConnectionResult GetBrowserCertificateList(CertificateType certificateType, out BrowserCertificateCollection browserCertificateList)
        {
            BrowserCertificateCollection list = null;
            ConnectionResult r = Run("GetBrowserCertificateList", true, new { certificateType = certificateType.ToString() }, d =>
            {
                list = new BrowserCertificateCollection();
                list.AddRange(d.Certificates.Where(c => c.Type == certificateType.ToString()).Select(c =>
                    new BrowserCertificate { ID = c.ID, Type = certificateType, Subject = c.Subject, NotAfter = c.NotAfter }));
            });
            browserCertificateList = list;
            return r;
        }

        public ConnectionResult DeleteBrowserCertificate(long certificateID)
        {
            return Run("DeleteBrowserCertificate", true, new { certificateID }, d =>
            {
                if (d.Certificates.RemoveAll(c => c.ID == certificateID) == 0)
                    throw new DeviceNackException("NotFound", "No certificate has ID " + certificateID + ".");
            });
        }
    }
}
