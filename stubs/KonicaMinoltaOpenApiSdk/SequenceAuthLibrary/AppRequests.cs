// Stand-in for the KONICA MINOLTA OpenAPI SDK (written from the project's calls, not the maker's SDK).
// Application requests to the stand-in device (admin login/logout, authentication setting,
// application list/details/delete, logo icon, reboot). Send succeeds only at this machine's
// addresses; requests given an admin password refuse a wrong one. On refusal Send answers false /
// null / "" / an empty collection and NackError holds ErrorCode and Description.
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.AppRequests;

namespace KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade
{
    public class ClientFunctionVersion
    {
        public ApplicationType ApplicationType { get; set; } = ApplicationType.Setup;
        public int Major { get; set; }
        public int Minor { get; set; }
    }

    public class ClientOpenAPIAuthentication
    {
        public string LoginName { get; set; }
        public string Password { get; set; }
    }

    public class ClientProtocol
    {
        public ClientFunctionVersion FunctionVersion { get; } = new ClientFunctionVersion();
        public ClientOpenAPIAuthentication OpenAPIAuthentication { get; } = new ClientOpenAPIAuthentication();
        public string CertificateFile { get; set; }
        public SslProtocolType SslProtocolType { get; set; }
    }

    public class NackErrorInfo
    {
        public string ErrorCode { get; set; }
        public string Description { get; set; }
        public override string ToString() { return ErrorCode + " : " + Description; }
    }

    public abstract class AppRequestBase
    {
        public ClientProtocol ClientProtocol { get; } = new ClientProtocol();

        /// <summary>The device's refusal after a failed Send (empty before and after a successful one).</summary>
        public NackErrorInfo NackError { get; private set; } = new NackErrorInfo();

        internal bool Execute(string ip, string operation, object request, bool checkAdmin, string adminPassword, Action<DeviceData> action)
        {
            var log = new { request, ClientProtocol.FunctionVersion.ApplicationType, ClientProtocol.FunctionVersion.Major, ClientProtocol.FunctionVersion.Minor };
            DeviceNackException refusal = Device.Run(ip, operation, log, checkAdmin, adminPassword, action);
            NackError = refusal == null ? new NackErrorInfo() : new NackErrorInfo { ErrorCode = refusal.Code, Description = refusal.Message };
            return refusal == null;
        }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.AppRequests
{
    public enum SslProtocolType { Auto, SSLv3, TLSv1, TLSv1_1, TLSv1_2 }

    public class ApplicationInfo
    {
        public int No { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        /// <summary>Application type number (see ApplicationType).</summary>
        public int Type { get; set; }
    }

    public class ApplicationInfoCollection : List<ApplicationInfo> { }

    public class ApplicationSettingInfo
    {
        public int No { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public string Url { get; set; }
    }

    public class LoginAdminRequest : AppRequestBase
    {
        public bool Send(string ipAddress, string adminPassword)
        {
            return Execute(ipAddress, "LoginAdmin", null, true, adminPassword, d => { });
        }
    }

    public class LogoutAdminRequest : AppRequestBase
    {
        public bool Send(string ipAddress)
        {
            return Execute(ipAddress, "LogoutAdmin", null, false, null, d => { });
        }
    }

    public class ChangeAuthenticationSettingRequest : AppRequestBase
    {
        public bool RelayAuthentication { get; set; }
        public bool AllowBoxAdmin { get; set; }
        public bool AllowPublicUser { get; set; }

        public bool Send(string ipAddress, string adminPassword)
        {
            return Execute(ipAddress, "ChangeAuthenticationSetting", new { RelayAuthentication, AllowBoxAdmin, AllowPublicUser }, true, adminPassword, d =>
                d.Authentication = new DeviceAuthSetting { RelayAuthentication = RelayAuthentication, AllowBoxAdmin = AllowBoxAdmin, AllowPublicUser = AllowPublicUser });
        }
    }

    public class GetApplicationInfosRequest : AppRequestBase
    {
        /// <summary>The registered applications; an empty collection when refused.</summary>
        public ApplicationInfoCollection Send(string ipAddress)
        {
            ApplicationInfoCollection list = new ApplicationInfoCollection();
            Execute(ipAddress, "GetApplicationInfos", null, false, null, d =>
                list.AddRange(d.Applications.Select(a => new ApplicationInfo { No = a.No, ID = a.ID, Name = a.Name, Type = a.Type })));
            return list;
        }
    }

    public class GetApplicationRequest : AppRequestBase
    {
        public string ApplicationID { get; set; }
        public int ApplicationNo { get; set; }

        /// <summary>The application registered as ApplicationNo (its ID must match when one is given); null when refused.</summary>
        public ApplicationSettingInfo Send(string ipAddress)
        {
            ApplicationSettingInfo info = null;
            Execute(ipAddress, "GetApplication", new { ApplicationID, ApplicationNo }, false, null, d =>
            {
                DeviceApplication app = Device.FindApplication(d, ApplicationNo);
                if (!string.IsNullOrEmpty(ApplicationID) && ApplicationID != app.ID)
                    throw new DeviceNackException("NotFound", "Application " + ApplicationNo + " is not '" + ApplicationID + "'.");
                info = new ApplicationSettingInfo { No = app.No, ID = app.ID, Name = app.Name, Type = app.Type, Url = app.Url };
            });
            return info;
        }
    }

    public class DeleteApplicationRequest : AppRequestBase
    {
        public int ApplicationNo { get; set; }

        /// <summary>Deletes the application; answers its ID, or "" when refused.</summary>
        public string Send(string ipAddress, string adminPassword)
        {
            string id = string.Empty;
            Execute(ipAddress, "DeleteApplication", new { ApplicationNo }, true, adminPassword, d =>
            {
                DeviceApplication app = Device.FindApplication(d, ApplicationNo);
                d.Applications.Remove(app);
                id = app.ID ?? string.Empty;
            });
            return id;
        }
    }

    public class SetApplicationLogoIconRequest : AppRequestBase
    {
        /// <summary>Sets the logo icon from the body (refused when empty).</summary>
        public bool Send(string ipAddress, string adminPassword, Stream body)
        {
            long size = body == null ? 0 : body.Length;
            return Execute(ipAddress, "SetApplicationLogoIcon", new { size }, true, adminPassword, d =>
            {
                if (size == 0) throw new DeviceNackException("InvalidParameter", "The icon is empty.");
                d.LogoIconSize = (int)size;
            });
        }
    }

    public class RebootRequest : AppRequestBase
    {
        public string ApplicationID { get; set; }
        public int ApplicationNo { get; set; }

        /// <summary>Accepts the reboot (the stand-in keeps running; changes made so far stay).</summary>
        public bool Send(string ipAddress, string adminPassword)
        {
            return Execute(ipAddress, "Reboot", new { ApplicationID, ApplicationNo }, true, adminPassword, d => { });
        }
    }
}
