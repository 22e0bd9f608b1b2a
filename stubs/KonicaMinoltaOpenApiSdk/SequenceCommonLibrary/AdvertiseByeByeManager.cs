// Stand-in for the KONICA MINOLTA OpenAPI SDK (written from the project's calls, not the maker's SDK).
// Device power notifications: StartReceiveEventControl listens on UDP 127.0.0.1:1900 for datagrams
// "alive <ip>" (raises EventAdvertise) and "byebye <ip>" (raises EventByeBye); the args carry
// SearchDeviceInfo.IPAddress. A handler's exception is logged through SdkLog, never thrown into the
// listener thread. The port is bound with address reuse. StopReceiveEventControl closes the socket; starting again after a stop works.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary
{
    public class AdvertiseEventArgs : EventArgs { public SearchDeviceInfo SearchDeviceInfo { get; set; } }

    public class ByeByeEventArgs : EventArgs { public SearchDeviceInfo SearchDeviceInfo { get; set; } }

    public delegate void AdvertiseEventHandler(object sender, AdvertiseEventArgs e);

    public delegate void ByeByeEventHandler(object sender, ByeByeEventArgs e);

    public class AdvertiseByeByeManager
    {
        private readonly object sync = new object();
        private UdpClient socket;
        private Thread thread;

        public event AdvertiseEventHandler EventAdvertise;
        public event ByeByeEventHandler EventByeBye;

        public void StartReceiveEventControl()
        {
            lock (sync)
            {
                if (socket != null) return;
                // Shared like an SSDP port: several listeners (processes, restarted services) may bind it.
                UdpClient udp = new UdpClient();
                udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                udp.Client.Bind(new IPEndPoint(IPAddress.Loopback, 1900));
                socket = udp;
                thread = new Thread(() => Listen(udp)) { IsBackground = true, Name = "AdvertiseByeBye" };
                thread.Start();
            }
        }

        public void StopReceiveEventControl()
        {
            Thread t;
            lock (sync)
            {
                if (socket == null) return;
                socket.Close();
                socket = null;
                t = thread;
                thread = null;
            }
            if (t != null && t != Thread.CurrentThread) t.Join(2000);
        }

        private void Listen(UdpClient udp)
        {
            while (true)
            {
                string text;
                try
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    text = Encoding.UTF8.GetString(udp.Receive(ref from)).Trim();
                }
                catch (Exception)
                {
                    return; // socket closed
                }
                string[] parts = text.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 2) { SDKServicePointManager.Log.Write("ignored", new { datagram = text }); continue; }
                SearchDeviceInfo info = new SearchDeviceInfo { IPAddress = parts[1] };
                string kind = parts[0].ToLowerInvariant();
                try
                {
                    if (kind == "alive")
                    {
                        Device.LogEvent("Advertise", info);
                        EventAdvertise?.Invoke(this, new AdvertiseEventArgs { SearchDeviceInfo = info });
                    }
                    else if (kind == "byebye")
                    {
                        Device.LogEvent("ByeBye", info);
                        EventByeBye?.Invoke(this, new ByeByeEventArgs { SearchDeviceInfo = info });
                    }
                    else SDKServicePointManager.Log.Write("ignored", new { datagram = text });
                }
                catch (Exception ex)
                {
                    SDKServicePointManager.Log.Write("handlerError", new { eventName = kind, error = ex.ToString() });
                }
            }
        }
    }
}
