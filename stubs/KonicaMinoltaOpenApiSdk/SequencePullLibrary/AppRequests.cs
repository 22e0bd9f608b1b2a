// Stand-in for the printer SDK / device (written from the project's calls, not the maker's SDK).
// Requests the application sends to the stand-in device for a pull print session (start job,
// close the browser application, change the start key, show the print-setting screen): Send(ip)
// is true when the device accepts (the SessionID is open on a stand-in server), else false with
// NackError filled. SendToRawRequest really connects over TCP to ip:port and writes the PJL
// commands, then the file's bytes, on a background thread, and calls back with the result.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.PrintSettings;
using KONICAMINOLTA.OpenAPISDK.Servers;

namespace KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.AppRequests
{
    public delegate void StartJobResponseEventHandler(object sender, StartJobResponseEventArgs e);

    public class StartJobResponseEventArgs : DeviceResultEventArgs { }

    public class StartJobRequest : DeviceAppRequest
    {
        public string UserID { get; set; }
        public string UserName { get; set; }
        public SelectedPrintSetting PrintSetting { get; set; } = new SelectedPrintSetting();

        /// <summary>Sends on a background thread; callback gets Result (and Exception when no device answers).</summary>
        public void Send(string ipAddress, int timeout, StartJobResponseEventHandler callback)
        {
            SendInBackground(ipAddress, (ok, error) =>
                callback?.Invoke(this, new StartJobResponseEventArgs { Result = ok, Exception = error }));
        }
    }

    public class CloseBrowserApplicationRequest : DeviceAppRequest { }

    public class ChangeStartKeyStatusRequest : DeviceAppRequest
    {
        public bool AllowStartJob { get; set; }
    }

    public class ChangeScreenToPrintSettingRequest : DeviceAppRequest
    {
        public PrintSetting PrintSetting { get; set; } = new PrintSetting();
    }

    public enum PrintFileFormat { PDF, TIFF }

    public delegate void SendToRawResultEventHandler(object sender, SendToRawResultEventArgs e);

    public class SendToRawResultEventArgs : DeviceResultEventArgs
    {
        public SendToRawRequest SendToRawRequest { get; set; }
    }

    public class SendToRawRequest
    {
        public string AppNodeInPullPrint { get; set; }
        public string PjlCommands { get; set; }
        public int[] AuthenticationParameters { get; set; } = new int[1];
        public PrintFileFormat FileFormat { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }

        /// <summary>On a background thread: connects to ip:port, writes PjlCommands (UTF-8) then the file's bytes; callback with the result.</summary>
        public void Send(string ipAddress, int port, SendToRawResultEventHandler callback)
        {
            DeviceRequests.Later("SendToRawRequest", () =>
            {
                var result = new SendToRawResultEventArgs { SendToRawRequest = this };
                try
                {
                    byte[] file = File.ReadAllBytes(FilePath);
                    using (var client = new TcpClient())
                    {
                        client.SendTimeout = 30000;
                        client.Connect(ipAddress, port);
                        NetworkStream stream = client.GetStream();
                        byte[] pjl = Encoding.UTF8.GetBytes(PjlCommands ?? "");
                        stream.Write(pjl, 0, pjl.Length);
                        stream.Write(file, 0, file.Length);
                        stream.Flush();
                        client.Client.Shutdown(SocketShutdown.Send);
                    }
                    result.Result = true;
                }
                catch (Exception e)
                {
                    result.Exception = e;
                }
                SDKServicePointManager.Log.Write("request:SendToRawRequest", new
                {
                    ip = ipAddress,
                    port,
                    result = result.Result,
                    error = result.Exception?.Message,
                    request = StandInJson.Token(this),
                });
                callback?.Invoke(this, result);
            });
        }
    }
}
