// Stand-in for the printer SDK / device (written from the project's calls, not the maker's SDK).
// Scan values (the enums the project's settings name), the FTP image transfer setting, the Type-D
// job ticket tile, and the requests/responses of the Scan device events (DevRequests: what the
// stand-in device posts as JSON and what it gets back).
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.Servers;

namespace KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade
{
    public enum ScanFileType { Pdf, CompactPdf, Tiff, Jpeg, Xps }
    public enum ScanColorType { FullColor, GrayScale, BlackAndWhite, AutoColor }
    public enum ScanResolutionType { Dpi200x200, Dpi300x300, Dpi400x400, Dpi600x600 }
    public enum ScanDuplexType { OneSided, TwoSided }
    public enum ScanBackgroundRemovalType { Off, On }
    public enum ScanBindingPositionType { LeftEdge }
    public enum ScanOriginalDirectionType { Portrait }
    public enum ScanOriginalType { Photo }
    public enum ScanSizeType { LetterSInch110 }

    public class FtpImageTransferSetting
    {
        public string Address { get; set; }
        public int PortNo { get; set; }
        public string Directory { get; set; }
        public bool AllowAnonymous { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public bool UseProxy { get; set; }
        public bool UsePassive { get; set; }
        public FtpEncryptionSetting Encryption { get; set; } = new FtpEncryptionSetting();
    }

    public class FtpEncryptionSetting
    {
        public bool Enable { get; set; }
        public string Key { get; set; }
        public string Iv { get; set; }
    }

    /// <summary>One job tile of the Type-D job ticket screen.</summary>
    public class JobTicket
    {
        public JobTicket(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public string ID { get; set; }
        public string Name { get; set; }
        public int IconNo { get; set; }
        public CustomSettingButton CustomSetting { get; set; }
        public JobTicketScanSetting ScanSetting { get; set; } = new JobTicketScanSetting();
    }

    public class JobTicketScanSetting
    {
        public bool Enabled { get; set; }
        public ScanSettingDefault<ScanColorType> Color { get; set; } = new ScanSettingDefault<ScanColorType>();
        public ScanSettingDefault<ScanFileType> FileType { get; set; } = new ScanSettingDefault<ScanFileType>();
        public ScanSettingDefault<ScanResolutionType> Resolution { get; set; } = new ScanSettingDefault<ScanResolutionType>();
    }

    public class ScanSettingDefault<T>
    {
        public T Default { get; set; }
        public bool AllowEdit { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.DevRequests
{
    public class ScreenRequest : DeviceRequest
    {
        public string ScreenID { get; set; }
        public string ScreenType { get; set; }
    }

    public class PanelEventSource
    {
        public string ScreenID { get; set; }
        public string ControlID { get; set; }
    }

    public class PanelScreenRequest : DeviceRequest
    {
        public PanelEventSource EventSource { get; set; } = new PanelEventSource();
    }

    public class SearchSelectionListItemsRequest : PanelScreenRequest
    {
        public string Keyword { get; set; }
    }

    public class InitialPanelScreenRequest : DeviceRequest
    {
        public bool IsAfterAuthentication { get; set; }
    }

    public class ApplicationAuthenticateRequest : DeviceRequest
    {
        public string LoginID { get; set; }
        public string Password { get; set; }
    }

    public class PanelDialogRequest : DeviceRequest
    {
        public string PanelDialogID { get; set; }
    }

    public class ImageTransferSettingResponse : DeviceResponse
    {
        public FtpImageTransferSetting ImageTransferSetting { get; set; } = new FtpImageTransferSetting();
    }

    public class ApplicationAuthenticateResponse : DeviceResponse
    {
        public string UserID { get; set; }
        public string UserName { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class PanelScreenResponse : DeviceResponse
    {
        public PanelScreen PanelScreen { get; set; } = new PanelScreen();
        public bool Validate { get; set; } = true;
    }

    public class InputControlValidateResponse : DeviceResponse
    {
        public string DisplayControlID { get; set; }
        public bool ReturnInputScreenAfterInvalidError { get; set; }
    }

    public class JobTicketScreenItemsResponse : DeviceResponse
    {
        public List<JobTicket> JobTicketObjects { get; set; } = new List<JobTicket>();
        public int TotalLength { get; set; }
    }

    public class CustomSettingScreenItemsResponse : DeviceResponse
    {
        public List<StringControl> InputControls { get; set; } = new List<StringControl>();
    }

    public class MessageScreenItemsResponse : DeviceResponse
    {
        public string Text { get; set; }
    }

    public class PanelDialogResponse : DeviceResponse
    {
        public PanelDialog PanelDialog { get; set; } = new PanelDialog();
    }

    public class PanelDialogItemsResponse : DeviceResponse
    {
        public string Text { get; set; }
        public PanelDialogButtonCollection Buttons { get; set; } = new PanelDialogButtonCollection();
    }

    public class SelectionListItemsResponse : DeviceResponse
    {
        public SelectionCollection Selections { get; set; } = new SelectionCollection();
        public int TotalLength { get; set; }
    }
}
