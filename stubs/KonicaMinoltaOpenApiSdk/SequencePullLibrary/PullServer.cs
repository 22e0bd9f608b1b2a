// Stand-in for the printer SDK / device (written from the project's calls, not the maker's SDK).
// The Pull Print Browser listening server the stand-in device posts its events to, with its event
// args and the requests the device sends (DevRequests). It serves plain HTTP even when Ssl is set
// (see Servers/StandInServer.cs). Per open session it keeps the application setting and user from
// SessionBegin, the print-setting layout the device sent there, and the selected print setting.
using System.Collections;
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.DevRequests;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.PrintSettings;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.IF.DeviceCommunicationSettingNS;
using KONICAMINOLTA.OpenAPISDK.Servers;

#pragma warning disable CS0067 // events are raised by the dispatcher through reflection
namespace KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.IF.DeviceCommunicationSettingNS
{
    /// <summary>Kept only: the stand-in speaks plain HTTP.</summary>
    public enum SslProtocolType { Tls12 }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade
{
    public class PullApplicationSettingInfo : ApplicationSettingInfo { }

    public class PullApplicationSettingInfoCollection : List<PullApplicationSettingInfo> { }

    public class PullPrintUser
    {
        public string UserID { get; set; }
        public string UserName { get; set; }
    }

    public class PullPrintBrowserServer : StandInServer
    {
        public SslProtocolType SslProtocolType { get; set; }

        public event SessionBeginEventHandler SessionBegin;
        public event SessionEndEventHandler SessionEnd;
        public event PrintLimitNotifyEventHandler PrintLimitNotify;
        public event PrintSettingScreenCloseEventHandler PrintSettingScreenClose;
        public event JobStartConfirmEventHandler JobStartConfirm;
        public event JobStartWithBrowserEventHandler JobStart;
        public event JobStatusNotifyEventHandler JobStatusNotify;

        /// <summary>One entry per application among this server's open sessions (the same collection object throughout).</summary>
        public PullApplicationSettingInfoCollection ApplicationSettingInfos { get; } = new PullApplicationSettingInfoCollection();

        public PullApplicationSettingInfo GetApplicationSettingInfo(string sessionID)
        {
            return FindSession(sessionID)?.Info as PullApplicationSettingInfo;
        }

        /// <summary>The session's user from SessionBegin (null for no open session).</summary>
        public PullPrintUser GetPullPrintUser(string sessionID)
        {
            StandInSession s = FindSession(sessionID);
            return s == null ? null : new PullPrintUser { UserID = s.Begin.UserID, UserName = s.Begin.UserName };
        }

        /// <summary>The print-setting screen layout the device sent at SessionBegin (null: none).</summary>
        public PrintSetting GetPrintSetting(string sessionID)
        {
            return (FindSession(sessionID)?.Begin as PullSessionBeginRequest)?.PrintSetting;
        }

        /// <summary>The values chosen for the session (null until SetSelectedPrintSetting).</summary>
        public SelectedPrintSetting GetSelectedPrintSetting(string sessionID)
        {
            return FindSession(sessionID)?.SelectedPrintSetting as SelectedPrintSetting;
        }

        /// <summary>Keeps the values for an open session of this server; ignored for any other.</summary>
        public void SetSelectedPrintSetting(string sessionID, SelectedPrintSetting setting)
        {
            StandInSession s = FindSession(sessionID);
            if (s != null) s.SelectedPrintSetting = setting;
        }

        internal override object CreateInfo(SessionBeginRequest begin) { return ApplicationSettingInfo.From<PullApplicationSettingInfo>(begin); }

        internal override IList InfoList { get { return ApplicationSettingInfos; } }
    }

    public delegate void SessionBeginEventHandler(object sender, SessionBeginEventArgs e);
    public delegate void SessionEndEventHandler(object sender, SessionEndEventArgs e);
    public delegate void PrintLimitNotifyEventHandler(object sender, PrintLimitNotifyEventArgs e);
    public delegate void PrintSettingScreenCloseEventHandler(object sender, PrintSettingScreenCloseEventArgs e);
    public delegate void JobStartConfirmEventHandler(object sender, JobStartConfirmEventArgs e);
    public delegate void JobStartWithBrowserEventHandler(object sender, JobStartWithBrowserEventArgs e);
    public delegate void JobStatusNotifyEventHandler(object sender, JobStatusNotifyEventArgs e);

    public class SessionBeginEventArgs : DeviceEventArgs<PullSessionBeginRequest, DeviceResponse> { }
    public class SessionEndEventArgs : DeviceReportEventArgs<DeviceRequest> { }
    public class PrintLimitNotifyEventArgs : DeviceEventArgs<PrintLimitNotifyRequest, DeviceResponse> { }
    public class PrintSettingScreenCloseEventArgs : DeviceEventArgs<PrintSettingScreenCloseRequest, DeviceResponse> { }
    public class JobStartConfirmEventArgs : DeviceEventArgs<DeviceRequest, DeviceResponse> { }
    public class JobStartWithBrowserEventArgs : DeviceEventArgs<JobStartRequest, DeviceResponse> { }
    public class JobStatusNotifyEventArgs : DeviceReportEventArgs<JobStatusNotifyReport> { }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.DevRequests
{
    public class PullSessionBeginRequest : SessionBeginRequest
    {
        /// <summary>The print-setting screen layout (optional; GetPrintSetting returns it).</summary>
        public PrintSetting PrintSetting { get; set; }
    }

    public class PrintLimitNotifyRequest : DeviceRequest
    {
        public PrintLimit PrintLimit { get; set; } = new PrintLimit();
    }

    public class PrintLimit
    {
        public bool AllowColorPrint { get; set; }
        public bool AllowMonochromePrint { get; set; }
    }

    public class PrintSettingScreenCloseRequest : DeviceRequest
    {
        public SelectedPrintSetting PrintSetting { get; set; } = new SelectedPrintSetting();
    }

    public class JobStartRequest : DeviceRequest
    {
        /// <summary>The PJL commands to send to the raw port ahead of the file.</summary>
        public string PjlCommands { get; set; }
    }
}
