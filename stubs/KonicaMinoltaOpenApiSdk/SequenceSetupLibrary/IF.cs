// Stand-in for the KONICA MINOLTA OpenAPI SDK (written from the project's calls, not the maker's SDK).
// Setup library data classes (SequenceSetupLibrary.IF.*): communication/log settings, status with
// Nack/Fault entries, device info, application list, browser setting, certificates, device settings.
using System;
using System.Collections.Generic;

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS
{
    public class FunctionVersion
    {
        public string ApplicationType { get; set; }
        public string Major { get; set; }
        public string Minor { get; set; }
        public string Special { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DeviceLoginSettingNS
{
    public class DeviceLoginSetting
    {
        public string DeviceLock { get; set; }
        public OperatorInfo OperatorInfo { get; set; }
    }

    public class OperatorInfo
    {
        public string UserName { get; set; }
        public string UserPassword { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS
{
    public enum SslProtocolType { Auto, SSLv3, TLSv1, TLSv1_1, TLSv1_2 }

    public class DeviceCommunicationSetting
    {
        public Common.DeviceLoginSettingNS.DeviceLoginSetting DeviceLoginSetting { get; set; }
        public SendSetting SendSetting { get; set; }
        public FunctionVersionSetting FunctionVersionSetting { get; set; }
    }

    public class SendSetting
    {
        public int Timeout { get; set; }
        public bool Ssl { get; set; }
        public int Port { get; set; }
        public SslProtocolType SslProtocolType { get; set; }
        public OpenAPIVersion OpenAPIVersion { get; set; }
        public OpenAPIAuthentication OpenAPIAuthentication { get; set; }
    }

    public class OpenAPIVersion { public ProtocolVersion ProtocolVersion { get; set; } }

    public class ProtocolVersion
    {
        public string Major { get; set; }
        public string Minor { get; set; }
    }

    public class OpenAPIAuthentication
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class FunctionVersionSetting { public Common.FunctionVersionNS.FunctionVersion FunctionVersion { get; set; } }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.CommonLibrarySettingNS
{
    public class CommonLibrarySetting { public LogInfo LogInfo { get; set; } }

    public class LogInfo
    {
        public string OutputFolder { get; set; }
        public int MaxSize { get; set; }
        public int OutputType { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.StatusInfoNS
{
    /// <summary>Outcome of a Setup operation: TotalStatus "1" = success, otherwise ErrorInfoList says why.</summary>
    public class StatusInfo
    {
        public string TotalStatus { get; set; } = "1";
        public ErrorInfoList ErrorInfoList { get; set; } = new ErrorInfoList();

        /// <summary>A refusal: StatusID "1" (Nack, Result.ErrorInfo filled), or "2" (Fault, Fault.detail.Result filled) when no device answers.</summary>
        internal static StatusInfo From(string processName, DeviceNackException refusal)
        {
            StatusErrorInfo entry = new StatusErrorInfo { ProcessName = processName };
            if (refusal.Code == Device.Unreachable)
            {
                entry.StatusID = "2";
                entry.Fault = new Fault { detail = new FaultDetail { Result = new FaultResult { ErrorDetails = refusal.Code, ErrorDescription = refusal.Message } } };
            }
            else
            {
                entry.StatusID = "1";
                entry.Result = new StatusResult { ErrorInfo = new ErrorInfo { Code = refusal.Code, Description = refusal.Message } };
            }
            return new StatusInfo { TotalStatus = "2", ErrorInfoList = new ErrorInfoList { StatusErrorInfo = new[] { entry } } };
        }
    }

    public class ErrorInfoList { public StatusErrorInfo[] StatusErrorInfo { get; set; } = new StatusErrorInfo[0]; }

    public class StatusErrorInfo
    {
        /// <summary>"1" = Nack (read Result), otherwise Fault (read Fault).</summary>
        public string StatusID { get; set; }
        public string ProcessName { get; set; }
        public StatusResult Result { get; set; }
        public Fault Fault { get; set; }
    }

    public class StatusResult { public ErrorInfo ErrorInfo { get; set; } }

    public class ErrorInfo
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class Fault { public FaultDetail detail { get; set; } }

    public class FaultDetail { public FaultResult Result { get; set; } }

    public class FaultResult
    {
        public string ErrorDetails { get; set; }
        public string ErrorDescription { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceInfoNS
{
    public class DeviceInfo
    {
        public string ProductName { get; set; }
        public string MacAddress { get; set; }
        public string IPAddress { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS
{
    public class ApplicationInfo
    {
        public int No { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        /// <summary>Application type number (see ApplicationType).</summary>
        public int Type { get; set; }
    }

    public class ApplicationInfoCollection : List<ApplicationInfo> { }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceSettingNS
{
    public class BrowserSetting
    {
        public bool JavaScript { get; set; }
        public bool Cookie { get; set; }
        public bool Cache { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationSettingNS
{
    public enum CertificateType { CA = 1, Client = 2 }

    public class BrowserCertificate
    {
        public long ID { get; set; }
        public CertificateType Type { get; set; }
        public string Subject { get; set; }
        public DateTime NotAfter { get; set; }
    }

    public class BrowserCertificateCollection : List<BrowserCertificate> { }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqGetDeviceSettingNS
{
    public class ReqGetDeviceSetting
    {
        /// <summary>"JobLog" is the one setting type the stand-in device answers.</summary>
        public string SettingType { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceSettingNS
{
    public class JobLogSetting
    {
        public bool Enable { get; set; }
        public bool Overwrite { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqSetDeviceSettingNS
{
    public class ReqSetDeviceSetting { public DeviceSettingNS.JobLogSetting JobLogSetting { get; set; } }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ResGetDeviceSettingNS
{
    public class ResGetDeviceSetting
    {
        public string SettingType { get; set; }
        public DeviceSettingNS.JobLogSetting JobLogSetting { get; set; }
    }
}
