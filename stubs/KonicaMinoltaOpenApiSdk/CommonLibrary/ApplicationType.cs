// Stand-in for the KONICA MINOLTA OpenAPI SDK (written from the project's calls, not the maker's SDK).
// Application kinds; numbers as SetupManager.ToApplicationTypeString maps them
// (SetupManager casts to byte and compares with FunctionInfo.Type).
namespace KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade
{
    public enum ApplicationType : byte
    {
        ScanTypeD = 1,
        NativeScanType = 1,
        ScanTypeS = 2,
        PullPrint = 3,
        JobManagement = 4,
        Authentication = 5,
        Setup = 6,
        AuthenticationBrowser = 7,
        ScanBrowser = 8,
        PullPrintBrowser = 9,
        ScreenSaver = 10,
        BrowserLauncher = 11,
        BrowserGeneral = 12,
        Browser = 12,
        OtherA = 200,
    }
}
