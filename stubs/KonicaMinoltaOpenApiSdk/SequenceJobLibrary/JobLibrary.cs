// Stand-in for the KONICA MINOLTA OpenAPI SDK (written from the project's calls, not the maker's SDK).
// Job library: MainControlManager.Confirm answers the job log memory status of the stand-in device
// for a registered application number, with the admin password from DeviceLoginSetting.OperatorInfo.
// TotalStatus "1" = success; otherwise a Nack entry (wrong password, unknown application) or a Fault
// entry (no device at the address, wrong port/SSL).
using System;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.CommonLibrarySettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.DeviceCommunicationSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqConfirmNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ResConfirmNS;
using KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.StatusInfoNS;

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.Common.FunctionVersionNS
{
    public class FunctionVersion
    {
        public string ApplicationType { get; set; }
        public string Major { get; set; }
        public string Minor { get; set; }
        public string Special { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.Common.DeviceLoginSettingNS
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

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.DeviceCommunicationSettingNS
{
    public class DeviceCommunicationSetting
    {
        public FunctionVersionSetting FunctionVersionSetting { get; set; }
        public SendSetting SendSetting { get; set; }
        public Common.DeviceLoginSettingNS.DeviceLoginSetting DeviceLoginSetting { get; set; }
    }

    public class FunctionVersionSetting { public Common.FunctionVersionNS.FunctionVersion FunctionVersion { get; set; } }

    public class SendSetting
    {
        public bool Ssl { get; set; }
        public int Port { get; set; }
        public int Timeout { get; set; }
        public OpenAPIAuthentication OpenAPIAuthentication { get; set; }
        public OpenAPIVersion OpenAPIVersion { get; set; }
    }

    public class OpenAPIAuthentication
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class OpenAPIVersion { public ProtocolVersion ProtocolVersion { get; set; } }

    public class ProtocolVersion
    {
        public string Major { get; set; }
        public string Minor { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.CommonLibrarySettingNS
{
    public class CommonLibrarySetting { public LogInfo LogInfo { get; set; } }

    public class LogInfo
    {
        public string OutputFolder { get; set; }
        public int OutputType { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqConfirmNS
{
    public class ReqConfirm
    {
        public string Item { get; set; }
        public ApplicationRegistration ApplicationRegistration { get; set; }
    }

    public class ApplicationRegistration { public string No { get; set; } }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ResConfirmNS
{
    public class ResConfirm
    {
        public string Item { get; set; }
        public MemoryStatus MemoryStatus { get; set; }
    }

    public class MemoryStatus
    {
        /// <summary>e.g. "Normal", "NearFull", "Full".</summary>
        public string Status { get; set; }
        public int UsedPercent { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.StatusInfoNS
{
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

namespace KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary
{
    public class MainControlManager
    {
        private readonly string ip;
        private DeviceCommunicationSetting communication;

        public MainControlManager(string ipAddress) { ip = ipAddress; }

        public void InitCommonLibrarySetting(CommonLibrarySetting setting) { }

        public void InitDeviceCommunicationSetting(DeviceCommunicationSetting setting) { communication = setting; }

        public StatusInfo Confirm(ReqConfirm request, ref ResConfirm response)
        {
            const string process = "Confirm";
            string password = communication?.DeviceLoginSetting?.OperatorInfo?.UserPassword;
            SendSetting send = communication?.SendSetting;
            ResConfirm result = null;
            DeviceNackException refusal = Device.Run(ip, process, request, true, password, d =>
            {
                if (send != null && (send.Port != d.OpenApiPort || send.Ssl != d.OpenApiSsl))
                    throw new DeviceNackException(Device.Unreachable, "The device's OpenAPI does not answer at port " + send.Port + (send.Ssl ? " (SSL)." : "."));
                int no;
                if (!int.TryParse(request?.ApplicationRegistration?.No, out no))
                    throw new DeviceNackException("InvalidParameter", "No application number given.");
                Device.FindApplication(d, no);
                result = new ResConfirm { Item = request.Item, MemoryStatus = new MemoryStatus { Status = d.MemoryStatus.Status, UsedPercent = d.MemoryStatus.UsedPercent } };
            });
            if (refusal == null)
            {
                response = result;
                return new StatusInfo();
            }
            return StatusInfo.From(process, refusal);
        }
    }
}
