// Stand-in for the printer SDK / device (written from the project's calls, not the maker's SDK).
// The Scan listening servers the stand-in device posts its events to: ScanBrowserServer (Scan
// Browser) and ScanServer (native Type-D panel), with their event args. They serve plain HTTP
// even when Ssl is set (see Servers/StandInServer.cs for the HTTP contract).
using System;
using System.Collections;
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.DevRequests;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.DeviceCommunicationSettingNS;
using KONICAMINOLTA.OpenAPISDK.Servers;

#pragma warning disable CS0067 // events are raised by the dispatcher through reflection
namespace KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.DeviceCommunicationSettingNS
{
    /// <summary>Kept only: the stand-in speaks plain HTTP.</summary>
    public enum SslProtocolType { Tls, All }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade
{
    public class ScanApplicationSettingInfo : ApplicationSettingInfo { }

    public class ScanApplicationSettingInfoCollection : List<ScanApplicationSettingInfo> { }

    public class ScanBrowserServer : StandInServer
    {
        public SslProtocolType SslProtocolType { get; set; }

        public event EventHandler<SessionBeginEventArgs> SessionBegin;
        public event EventHandler<SessionEndEventArgs> SessionEnd;
        public event EventHandler<JobStatusNotifyEventArgs> JobStatusNotify;
        public event EventHandler<JobStartConfirmEventArgs> JobStartConfirm;
        public event EventHandler<ImageTransferSettingRequestEventArgs> ImageTransferSettingRequest;

        /// <summary>One entry per application among this server's open sessions (the same collection object throughout).</summary>
        public ScanApplicationSettingInfoCollection ApplicationSettingInfos { get; } = new ScanApplicationSettingInfoCollection();

        /// <summary>The application setting of an open session of this server, or null.</summary>
        public ScanApplicationSettingInfo GetApplicationSettingInfo(string sessionID)
        {
            return FindSession(sessionID)?.Info as ScanApplicationSettingInfo;
        }

        internal override object CreateInfo(SessionBeginRequest begin) { return ApplicationSettingInfo.From<ScanApplicationSettingInfo>(begin); }

        internal override IList InfoList { get { return ApplicationSettingInfos; } }
    }

    public class ScanServer : StandInServer
    {
        public SslProtocolType SslProtocolType { get; set; }

        public event EventHandler<SessionBeginEventArgs> SessionBegin;
        public event EventHandler<SessionEndEventArgs> SessionEnd;
        public event EventHandler<JobStatusNotifyEventArgs> JobStatusNotify;
        public event EventHandler<ImageTransferSettingRequestEventArgs> ImageTransferSettingRequest;
        public event EventHandler<ApplicationAuthenticateEventArgs> ApplicationAuthenticate;
        public event EventHandler<ApplicationAuthenticateWithScreenEventArgs> ApplicationAuthenticateWithScreen;
        public event EventHandler<InitialPanelScreenRequestEventArgs> InitialPanelScreenRequest;
        public event EventHandler<PanelScreenRequestEventArgs> PanelScreenRequest;
        public event EventHandler<PanelScreenValidateEventArgs> PanelScreenValidate;
        public event EventHandler<CustomSettingValidateEventArgs> CustomSettingValidate;
        public event EventHandler<InputControlValidateEventArgs> InputControlValidate;
        public event EventHandler<JobTicketScreenItemsRequestEventArgs> JobTicketScreenItemsRequest;
        public event EventHandler<AuthenticationScreenItemsRequestEventArgs> AuthenticationScreenItemsRequest;
        public event EventHandler<CustomSettingScreenItemsRequestEventArgs> CustomSettingScreenItemsRequest;
        public event EventHandler<MessageScreenItemsRequestEventArgs> MessageScreenItemsRequest;
        public event EventHandler<PanelDialogRequestEventArgs> PanelDialogRequest;
        public event EventHandler<PanelDialogItemsRequestEventArgs> PanelDialogItemsRequest;
        public event EventHandler<SelectionListItemsRequestEventArgs> SelectionListItemsRequest;
        public event EventHandler<SearchSelectionListItemsRequestEventArgs> SearchSelectionListItemsRequest;

        internal override object CreateInfo(SessionBeginRequest begin) { return ApplicationSettingInfo.From<ScanApplicationSettingInfo>(begin); }
    }

    public class SessionBeginEventArgs : DeviceEventArgs<SessionBeginRequest, DeviceResponse> { }
    public class SessionEndEventArgs : DeviceReportEventArgs<DeviceRequest> { }
    public class JobStatusNotifyEventArgs : DeviceReportEventArgs<JobStatusNotifyReport> { }
    public class JobStartConfirmEventArgs : DeviceEventArgs<DeviceRequest, DeviceResponse> { }
    public class ImageTransferSettingRequestEventArgs : DeviceEventArgs<DeviceRequest, ImageTransferSettingResponse> { }
    public class ApplicationAuthenticateEventArgs : DeviceEventArgs<ApplicationAuthenticateRequest, ApplicationAuthenticateResponse> { }
    public class ApplicationAuthenticateWithScreenEventArgs : DeviceEventArgs<ScreenRequest, ApplicationAuthenticateResponse> { }
    public class InitialPanelScreenRequestEventArgs : DeviceEventArgs<InitialPanelScreenRequest, PanelScreenResponse> { }
    public class PanelScreenRequestEventArgs : DeviceEventArgs<PanelScreenRequest, PanelScreenResponse> { }
    public class PanelScreenValidateEventArgs : DeviceEventArgs<PanelScreenRequest, DeviceResponse> { }
    public class CustomSettingValidateEventArgs : DeviceEventArgs<ScreenRequest, DeviceResponse> { }
    public class InputControlValidateEventArgs : DeviceEventArgs<ScreenRequest, InputControlValidateResponse> { }
    public class JobTicketScreenItemsRequestEventArgs : DeviceEventArgs<ScreenRequest, JobTicketScreenItemsResponse> { }
    public class AuthenticationScreenItemsRequestEventArgs : DeviceEventArgs<ScreenRequest, DeviceResponse> { }
    public class CustomSettingScreenItemsRequestEventArgs : DeviceEventArgs<ScreenRequest, CustomSettingScreenItemsResponse> { }
    public class MessageScreenItemsRequestEventArgs : DeviceEventArgs<ScreenRequest, MessageScreenItemsResponse> { }
    public class PanelDialogRequestEventArgs : DeviceEventArgs<PanelDialogRequest, PanelDialogResponse> { }
    public class PanelDialogItemsRequestEventArgs : DeviceEventArgs<PanelDialogRequest, PanelDialogItemsResponse> { }
    public class SelectionListItemsRequestEventArgs : DeviceEventArgs<PanelScreenRequest, SelectionListItemsResponse> { }
    public class SearchSelectionListItemsRequestEventArgs : DeviceEventArgs<SearchSelectionListItemsRequest, SelectionListItemsResponse> { }
}
