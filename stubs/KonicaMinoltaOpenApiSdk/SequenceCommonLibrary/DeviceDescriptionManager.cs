// Stand-in for the KONICA MINOLTA OpenAPI SDK (written from the project's calls, not the maker's SDK).
// Device description: DeviceDescriptionManager.GetDeviceDescription answers with the stand-in device's
// description (product name, UDN, OpenAPI port/SSL, function list) at this machine's addresses
// (ResultStatusInfo "1"); elsewhere ResultStatusInfo "2" and the description is left empty.
using System.Linq;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS;

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS
{
    public class DeviceDescriptionSetting { public string IPAddress { get; set; } }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.SearchDeviceSettingNS
{
    public class SearchDeviceSetting
    {
        public int Protocol { get; set; }
        public UpnpSetting UpnpSetting { get; set; }
    }

    public class UpnpSetting
    {
        public bool IsSearchTargetDefault { get; set; }
        public int Timeout { get; set; }
        public bool IsIPv6 { get; set; }
        public bool IsSiteLocal { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS
{
    public class DeviceDescription
    {
        public DeviceElement device { get; set; }
        public Configuration Configuration { get; set; }
        public External External { get; set; }
    }

    public class DeviceElement { public string UDN { get; set; } }

    public class Configuration
    {
        public DeviceConfiguration DeviceConfiguration { get; set; }
        public OpenApiConfiguration OpenApiConfiguration { get; set; }
    }

    public class DeviceConfiguration { public string ProductName { get; set; } }

    public class OpenApiConfiguration
    {
        public int PortNo { get; set; }
        public bool Ssl { get; set; }
    }

    public class External { public FunctionInfoList FunctionInfoList { get; set; } }

    public class FunctionInfoList
    {
        public string ArraySize { get; set; }
        public FunctionInfo[] FunctionInfo { get; set; }
    }

    public class FunctionInfo
    {
        public byte Type { get; set; }
        public string FunctionName { get; set; }
        public FunctionVersion FunctionVersion { get; set; }
    }

    public class FunctionVersion
    {
        public int Major { get; set; }
        public int Minor { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary
{
    /// <summary>Result of a device description request; ResultStatusInfo "1" = success.</summary>
    public class DeviceDescriptionResult { public string ResultStatusInfo { get; set; } }

    public class DeviceDescriptionManager
    {
        public DeviceDescriptionResult GetDeviceDescription(DeviceDescriptionSetting setting, ref DeviceDescription deviceDescription)
        {
            DeviceDescription result = null;
            string ip = setting?.IPAddress;
            DeviceNackException refusal = Device.Run(ip, "GetDeviceDescription", new { IPAddress = ip }, false, null, d =>
            {
                result = new DeviceDescription
                {
                    device = new DeviceElement { UDN = d.UDN },
                    Configuration = new Configuration
                    {
                        DeviceConfiguration = new DeviceConfiguration { ProductName = d.ProductName },
                        OpenApiConfiguration = new OpenApiConfiguration { PortNo = d.OpenApiPort, Ssl = d.OpenApiSsl },
                    },
                    External = new External
                    {
                        FunctionInfoList = new FunctionInfoList
                        {
                            ArraySize = d.Functions.Count.ToString(),
                            FunctionInfo = d.Functions.Select(f => new FunctionInfo
                            {
                                Type = f.Type,
                                FunctionName = f.Name,
                                FunctionVersion = new FunctionVersion { Major = f.Major, Minor = f.Minor },
                            }).ToArray(),
                        },
                    },
                };
            });
            if (refusal != null) return new DeviceDescriptionResult { ResultStatusInfo = "2" };
            deviceDescription = result;
            return new DeviceDescriptionResult { ResultStatusInfo = "1" };
        }
    }
}
