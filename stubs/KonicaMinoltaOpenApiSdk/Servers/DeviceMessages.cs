// Stand-in for the printer SDK / device (written from the project's calls, not the maker's SDK).
// Shapes shared by the stand-in Scan and Pull Print libraries: the base of device event args
// (IPAddress, Request or Report, Response created up front), the common request/report/response
// fields the device sends, and the base of requests the application sends to the device
// (Send -> accepted or refused by the stand-in device, NackError filled when refused).
using System;
using System.Net;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using Newtonsoft.Json;

namespace KONICAMINOLTA.OpenAPISDK.Servers
{
    public abstract class DeviceEventArgs<TRequest, TResponse> : EventArgs
        where TRequest : new()
        where TResponse : new()
    {
        public string IPAddress { get; set; }
        public TRequest Request { get; set; } = new TRequest();
        public TResponse Response { get; set; } = new TResponse();
    }

    public abstract class DeviceReportEventArgs<TReport> : EventArgs where TReport : new()
    {
        public string IPAddress { get; set; }
        public TReport Report { get; set; } = new TReport();
    }

    /// <summary>Fields every device event request carries (also the SessionEnd report).</summary>
    public class DeviceRequest
    {
        public string SessionID { get; set; }
        public string MfpNode { get; set; }
        public string UserID { get; set; }
        public string UserName { get; set; }
    }

    public class SessionBeginRequest : DeviceRequest
    {
        public int ApplicationNo { get; set; }
        public string ApplicationID { get; set; }
        public ApplicationAuthenticationType AuthenticationType { get; set; }
    }

    public class JobStatusNotifyReport : DeviceRequest
    {
        public string JobID { get; set; }
        public JobStatusType Status { get; set; }
    }

    public class DeviceResponse
    {
        public bool Result { get; set; }
    }

    public class ApplicationSettingInfo
    {
        public int No { get; set; }
        public string ID { get; set; }
        public ApplicationAuthenticationType AuthenticationType { get; set; }

        internal static T From<T>(SessionBeginRequest begin) where T : ApplicationSettingInfo, new()
        {
            return new T { No = begin.ApplicationNo, ID = begin.ApplicationID, AuthenticationType = begin.AuthenticationType };
        }
    }

    public class DeviceNack
    {
        public string OpenAPIMesaageName { get; set; }
        public string ErrorCode { get; set; }
        public string Description { get; set; }

        public override string ToString()
        {
            return OpenAPIMesaageName + " " + ErrorCode + ": " + Description;
        }
    }

    public class DeviceResultEventArgs : EventArgs
    {
        public bool Result { get; set; }
        public Exception Exception { get; set; }
    }

    /// <summary>A request from the application to the device.</summary>
    public abstract class DeviceAppRequest
    {
        public int ApplicationNo { get; set; }
        public string ApplicationID { get; set; }
        public string SessionID { get; set; }

        /// <summary>The device's refusal after Send returned false (null otherwise).</summary>
        [JsonIgnore]
        public DeviceNack NackError { get; private set; }

        /// <summary>True when the device accepts the request (its session is open).</summary>
        public bool Send(string ipAddress)
        {
            NackError = DeviceRequests.Receive(this, ipAddress, SessionID);
            return NackError == null;
        }

        /// <summary>Sends on a background thread, then calls done(result, exception); no device at the address is a WebException.</summary>
        internal void SendInBackground(string ipAddress, Action<bool, Exception> done)
        {
            DeviceRequests.Later(GetType().Name, () =>
            {
                bool ok = Send(ipAddress);
                Exception error = ok || NackError.ErrorCode != DeviceRequests.Unreachable ? null
                    : new WebException(NackError.Description, WebExceptionStatus.ConnectFailure);
                done(ok, error);
            });
        }
    }
}
