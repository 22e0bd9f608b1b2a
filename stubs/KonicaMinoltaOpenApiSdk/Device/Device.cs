// Stand-in for the KONICA MINOLTA MFP itself (written from the project's calls, not the maker's SDK).
// Device: the one stand-in printer. Its data comes from device.json beside this assembly; changes made
// through Setup operations stay in memory for the process. The device answers only at this machine's
// addresses (IsThisMachine); every request it receives is logged through SdkLog.Write.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using Newtonsoft.Json;

#pragma warning disable CS0649 // fields filled from device.json
namespace KONICAMINOLTA.OpenAPISDK
{
    internal class DeviceData
    {
        public string ProductName;
        public string UDN;
        public int OpenApiPort = 50003;
        public bool OpenApiSsl = true;
        public string AdminPassword;
        public List<DeviceFunction> Functions = new List<DeviceFunction>();
        public List<DeviceApplication> Applications = new List<DeviceApplication>();
        public string ButtonName;
        public DeviceBrowserSetting BrowserSetting = new DeviceBrowserSetting();
        public List<DeviceCertificate> Certificates = new List<DeviceCertificate>();
        public DeviceJobLog JobLog = new DeviceJobLog();
        public DeviceMemoryStatus MemoryStatus = new DeviceMemoryStatus();
        public int LogoIconSize;
        public DeviceAuthSetting Authentication = new DeviceAuthSetting();
    }

    internal class DeviceFunction { public byte Type; public string Name; public int Major; public int Minor; }
    internal class DeviceApplication { public int No; public string ID; public string Name; public int Type; public string Url; }
    internal class DeviceBrowserSetting { public bool JavaScript; public bool Cookie; public bool Cache; }
    internal class DeviceCertificate { public long ID; public string Type; public string Subject; public DateTime NotAfter; }
    internal class DeviceJobLog { public bool Enable; public bool Overwrite; }
    internal class DeviceMemoryStatus { public string Status; public int UsedPercent; }
    internal class DeviceAuthSetting { public bool RelayAuthentication; public bool AllowBoxAdmin; public bool AllowPublicUser; }

    /// <summary>Thrown inside a device operation to answer with a Nack (Code, Message = description).</summary>
    internal class DeviceNackException : Exception
    {
        public string Code { get; }
        public DeviceNackException(string code, string description) : base(description) { Code = code; }
    }

    internal static class Device
    {
        internal static readonly object Sync = new object();
        private static DeviceData data;

        /// <summary>The device's data (loaded once from device.json; lock Sync while changing it).</summary>
        internal static DeviceData Data
        {
            get
            {
                lock (Sync)
                {
                    if (data == null) data = Load();
                    return data;
                }
            }
        }

        private static DeviceData Load()
        {
            var dirs = new List<string>();
            try { dirs.Add(Path.GetDirectoryName(typeof(Device).Assembly.Location)); } catch (Exception) { }
            try { dirs.Add(Path.GetDirectoryName(new Uri(typeof(Device).Assembly.CodeBase).LocalPath)); } catch (Exception) { }
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            dirs.Add(baseDir);
            dirs.Add(Path.Combine(baseDir, "bin"));
            foreach (string dir in dirs.Where(d => !string.IsNullOrEmpty(d)))
            {
                string file = Path.Combine(dir, "device.json");
                if (File.Exists(file)) return JsonConvert.DeserializeObject<DeviceData>(File.ReadAllText(file));
            }
            throw new FileNotFoundException("Stand-in device data not found: device.json beside " + dirs[0]);
        }

        /// <summary>True for loopback (127.0.0.0/8, ::1, "localhost") and this machine's interface addresses.</summary>
        internal static bool IsThisMachine(string ip)
        {
            if (string.IsNullOrWhiteSpace(ip)) return false;
            string text = ip.Trim().Trim('[', ']');
            if (string.Equals(text, "localhost", StringComparison.OrdinalIgnoreCase)) return true;
            IPAddress address;
            if (!IPAddress.TryParse(text, out address)) return false;
            if (IPAddress.IsLoopback(address)) return true;
            if (address.IsIPv4MappedToIPv6) address = address.MapToIPv4();
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                    foreach (UnicastIPAddressInformation info in nic.GetIPProperties().UnicastAddresses)
                        if (info.Address.Equals(address)) return true;
            }
            catch (Exception) { }
            return false;
        }

        internal static bool IsAdminPassword(string password)
        {
            return password != null && password == Data.AdminPassword;
        }

        internal static string MacAddress
        {
            get { string udn = Data.UDN ?? ""; return udn.Substring(udn.LastIndexOf('-') + 1); }
        }

        internal const string Unreachable = "ConnectionError";

        /// <summary>
        /// Runs one device operation: refused with code Unreachable when no device answers at ip;
        /// otherwise logs the request, checks the admin password when asked to, and runs the action
        /// under the device lock. Returns null on success, else the refusal (a Nack).
        /// </summary>
        internal static DeviceNackException Run(string ip, string operation, object request, bool checkAdmin, string adminPassword, Action<DeviceData> action)
        {
            if (!IsThisMachine(ip)) return new DeviceNackException(Unreachable, "No device answers at " + ip + ".");
            LogRequest(operation, ip, request);
            try
            {
                if (checkAdmin && !IsAdminPassword(adminPassword))
                    throw new DeviceNackException("AuthenticationError", "The administrator password is incorrect.");
                lock (Sync) action?.Invoke(Data);
                return null;
            }
            catch (DeviceNackException e) { return e; }
        }

        internal static DeviceApplication FindApplication(DeviceData d, int no)
        {
            DeviceApplication app = d.Applications.FirstOrDefault(a => a.No == no);
            if (app == null) throw new DeviceNackException("NotFound", "No application is registered as number " + no + ".");
            return app;
        }

        /// <summary>Logs one request the device received (never pass passwords in data).</summary>
        internal static void LogRequest(string operation, string ip, object data)
        {
            SDKServicePointManager.Log.Write("request", new { operation, ip, request = data });
        }

        /// <summary>Logs one device event dispatched to the application.</summary>
        internal static void LogEvent(string eventName, object data)
        {
            SDKServicePointManager.Log.Write("event", new { eventName, data });
        }
    }
}
