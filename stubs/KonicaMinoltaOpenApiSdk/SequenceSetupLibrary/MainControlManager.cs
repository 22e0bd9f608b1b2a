// Stand-in for the KONICA MINOLTA OpenAPI SDK (written from the project's calls, not the maker's SDK).
// Setup library manager: device settings (job log: SetDeviceSetting / GetDeviceSetting with
// SettingType "JobLog", admin password from DeviceLoginSetting.OperatorInfo) and
// IsSupportedFunctionVersion (true when the device's function list holds that type and version;
// type "6" = the Setup list). TotalStatus "1" = success; otherwise a Nack or Fault entry.
using System;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.CommonLibrarySettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqGetDeviceSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqSetDeviceSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ResGetDeviceSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.StatusInfoNS;
using FunctionVersion = KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion;

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary
{
    public class MainControlManager
    {
        private readonly string ip;
        private DeviceCommunicationSetting communication;

        public MainControlManager(string ipAddress) { ip = ipAddress; }

        public void InitCommonLibrarySetting(CommonLibrarySetting setting) { }

        public void InitDeviceCommunicationSetting(DeviceCommunicationSetting setting) { communication = setting; }

        private StatusInfo Run(string process, object request, Action<DeviceData> action)
        {
            string password = communication?.DeviceLoginSetting?.OperatorInfo?.UserPassword;
            SendSetting send = communication?.SendSetting;
            DeviceNackException refusal = Device.Run(ip, process, request, true, password, d =>
            {
                if (send != null && (send.Port != d.OpenApiPort || send.Ssl != d.OpenApiSsl))
                    throw new DeviceNackException(Device.Unreachable, "The device's OpenAPI does not answer at port " + send.Port + (send.Ssl ? " (SSL)." : "."));
                action(d);
            });
            return refusal == null ? new StatusInfo() : StatusInfo.From(process, refusal);
        }

        public StatusInfo SetDeviceSetting(ReqSetDeviceSetting request)
        {
            return Run("SetDeviceSetting", request, d =>
            {
                if (request?.JobLogSetting == null) throw new DeviceNackException("InvalidParameter", "No setting to change.");
                d.JobLog = new DeviceJobLog { Enable = request.JobLogSetting.Enable, Overwrite = request.JobLogSetting.Overwrite };
            });
        }

        public StatusInfo GetDeviceSetting(ReqGetDeviceSetting request, ref ResGetDeviceSetting response)
        {
            ResGetDeviceSetting result = null;
            string type = request?.SettingType;
            StatusInfo status = Run("GetDeviceSetting", request, d =>
            {
                if (!string.Equals(type, "JobLog", StringComparison.OrdinalIgnoreCase))
                    throw new DeviceNackException("InvalidParameter", "Unknown setting type '" + type + "'.");
                result = new ResGetDeviceSetting { SettingType = type, JobLogSetting = new JobLogSetting { Enable = d.JobLog.Enable, Overwrite = d.JobLog.Overwrite } };
            });
            if (result != null) response = result;
            return status;
        }

        public bool IsSupportedFunctionVersion(FunctionVersion functionVersion)
        {
            bool supported = false;
            int type, major, minor;
            if (functionVersion == null || !int.TryParse(functionVersion.Major, out major) || !int.TryParse(functionVersion.Minor, out minor)) return false;
            if (!int.TryParse(functionVersion.ApplicationType, out type)) type = (int)CommonLibrary.Facade.ApplicationType.Setup;
            DeviceNackException refusal = Device.Run(ip, "IsSupportedFunctionVersion", functionVersion, false, null, d =>
                supported = d.Functions.Exists(f => f.Type == type && f.Major == major && f.Minor == minor));
            return refusal == null && supported;
        }
    }
}
