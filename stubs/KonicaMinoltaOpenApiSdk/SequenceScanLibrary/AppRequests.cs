// Stand-in for the printer SDK / device (written from the project's calls, not the maker's SDK).
// Requests the application sends to the stand-in device for a scan session: start a scan job,
// close the browser application, change the start key. Send(ip) is true when the device accepts
// (the SessionID is open on a stand-in server), else false with NackError filled; the async
// StartJobRequest.Send calls back on a background thread. Each request is logged in the SDK log.
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.Servers;

namespace KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.AppRequests
{
    public delegate void StartJobResponseEventHandler(object sender, StartJobResponseEventArgs e);

    public class StartJobResponseEventArgs : DeviceResultEventArgs { }

    public class StartJobRequest : DeviceAppRequest
    {
        public bool DisplayPreview { get; set; }
        public string CategoryNode { get; set; }
        public string JobTicketID { get; set; }
        public ScanSetting ScanSetting { get; set; } = new ScanSetting();
        public FtpImageTransferSetting ImageTransferSetting { get; set; } = new FtpImageTransferSetting();
        public StartJobCustomSetting CustomSetting { get; set; } = new StartJobCustomSetting();

        /// <summary>Sends on a background thread; callback gets Result (and Exception when no device answers).</summary>
        public void Send(string ipAddress, int timeout, StartJobResponseEventHandler callback)
        {
            SendInBackground(ipAddress, (ok, error) =>
                callback?.Invoke(this, new StartJobResponseEventArgs { Result = ok, Exception = error }));
        }
    }

    public class CloseBrowserApplicationRequest : DeviceAppRequest
    {
        public ClientProtocol ClientProtocol { get; set; } = new ClientProtocol();
    }

    public class ChangeStartKeyStatusRequest : DeviceAppRequest
    {
        public bool AllowStartJob { get; set; }
    }

    public class ClientProtocol
    {
        public ClientFunctionVersion FunctionVersion { get; set; } = new ClientFunctionVersion();
    }

    public class ClientFunctionVersion
    {
        public ApplicationType ApplicationType { get; set; }
    }

    public class StartJobCustomSetting
    {
        public string ScreenID { get; set; }
        public List<InputControlValue> InputControlValues { get; set; } = new List<InputControlValue>();
    }

    public class ScanValue<T>
    {
        public T Value { get; set; }
    }

    public class ScanSetting
    {
        public ScanValue<ScanColorType> Color { get; set; } = new ScanValue<ScanColorType>();
        public ScanValue<ScanResolutionType> Resolution { get; set; } = new ScanValue<ScanResolutionType>();
        public ScanFileTypeSetting FileType { get; set; } = new ScanFileTypeSetting();
        public ScanValue<ScanDuplexType> Duplex { get; set; } = new ScanValue<ScanDuplexType>();
        public ScanValue<ScanBackgroundRemovalType> BackgroundRemoval { get; set; } = new ScanValue<ScanBackgroundRemovalType>();
        public ScanValue<ScanBindingPositionType> BindingPosition { get; set; } = new ScanValue<ScanBindingPositionType>();
        public ScanValue<ScanOriginalDirectionType> OriginalDirection { get; set; } = new ScanValue<ScanOriginalDirectionType>();
        public ScanValue<ScanOriginalType> OriginalType { get; set; } = new ScanValue<ScanOriginalType>();
        public ScanValue<ScanSizeType> ScanSize { get; set; } = new ScanValue<ScanSizeType>();
        public ScanValue<bool> BookOriginal { get; set; } = new ScanValue<bool>();
        public ScanOriginals Originals { get; set; } = new ScanOriginals();
    }

    public class ScanFileTypeSetting : ScanValue<ScanFileType>
    {
        public bool PdfEncryption { get; set; }
        public ScanValue<bool> OutlinePdf { get; set; } = new ScanValue<bool>();
        public ScanValue<bool> SearchablePDF { get; set; } = new ScanValue<bool>();
        public ScanValue<bool> PdfViewMode { get; set; } = new ScanValue<bool>();
    }

    public class ScanOriginals
    {
        public ScanOriginalDetails SettingDetails { get; set; } = new ScanOriginalDetails();
    }

    public class ScanOriginalDetails
    {
        public bool ZFoldedOriginal { get; set; }
        public bool ThinPaperOriginal { get; set; }
        public bool LongOriginal { get; set; }
    }
}
