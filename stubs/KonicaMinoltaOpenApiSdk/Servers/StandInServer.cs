// Stand-in for the printer SDK / device (written from the project's calls, not the maker's SDK).
// The shared base of the stand-in listening servers (ScanBrowserServer, ScanServer,
// PullPrintBrowserServer). NOTE: it serves plain HTTP on 127.0.0.1:Port even when Ssl is set;
// Ssl, CertificateFilePath and SslProtocolType are only kept, no TLS is spoken.
// A device event is "POST /<EventName>" (the server's public event name, e.g. /SessionBegin) with
// the JSON of the event's Request (or Report). The server fills the event args (IPAddress = the
// caller), raises the event and answers 200 with the JSON of e.Response ("{}" for report events),
// or 500 with the message when no handler is attached or the handler threw; 400 for bad JSON,
// 404 for an unknown event, 405 for anything but POST. Each event is one "event:<Name>" line in
// the SDK log. A SessionBegin answered with Result true opens the session (SessionRegistry) until
// SessionEnd for that SessionID arrives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using Newtonsoft.Json;

namespace KONICAMINOLTA.OpenAPISDK.Servers
{
    public abstract class StandInServer
    {
        private readonly object sync = new object();
        private TcpListener listener;

        public bool Ssl { get; set; }
        public int Port { get; set; }
        public string CertificateFilePath { get; set; }

        public bool IsStarted
        {
            get { lock (sync) return listener != null; }
        }

        /// <summary>Listens on 127.0.0.1:Port; throws (SocketException) when the port is taken.</summary>
        public void StartService()
        {
            lock (sync)
            {
                if (listener != null) throw new InvalidOperationException(GetType().Name + " is already started on port " + Port + ".");
                // No ReuseAddress: Mono maps it to SO_REUSEPORT too, which would let a second
                // listener share the port instead of failing. Clients close first (see Serve), so
                // no TIME_WAIT is left on the port to block a restart.
                var l = new TcpListener(IPAddress.Loopback, Port);
                l.Start();
                listener = l;
                new Thread(() => AcceptLoop(l)) { IsBackground = true, Name = GetType().Name + ":" + Port }.Start();
            }
        }

        /// <summary>Stops listening and frees the port. Open sessions stay until their SessionEnd.</summary>
        public void StopService()
        {
            TcpListener l;
            lock (sync) { l = listener; listener = null; }
            if (l != null) l.Stop();
        }

        private void AcceptLoop(TcpListener l)
        {
            while (true)
            {
                TcpClient client;
                try { client = l.AcceptTcpClient(); }
                catch (Exception)
                {
                    lock (sync) if (listener != l) return;
                    Thread.Sleep(50);
                    continue;
                }
                // A thread of its own: Serve waits for the client to close, which must not starve the pool.
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static readonly byte[] HeadEnd = Encoding.ASCII.GetBytes("\r\n\r\n");

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = client.SendTimeout = 30000;
                    NetworkStream stream = client.GetStream();
                    var data = new MemoryStream();
                    var buffer = new byte[8192];
                    int headLength;
                    while ((headLength = IndexOf(data.GetBuffer(), (int)data.Length, HeadEnd)) < 0)
                    {
                        int n = stream.Read(buffer, 0, buffer.Length);
                        if (n <= 0 || data.Length > 65536) return;
                        data.Write(buffer, 0, n);
                    }
                    string[] lines = Encoding.ASCII.GetString(data.GetBuffer(), 0, headLength).Split(new[] { "\r\n" }, StringSplitOptions.None);
                    string[] first = lines[0].Split(' ');
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (string line in lines.Skip(1))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                    string value;
                    int length = headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0;
                    if (headers.ContainsKey("Transfer-Encoding") || length < 0 || length > 16 << 20)
                    {
                        Answer(stream, 411, "Send the body with a Content-Length (at most 16 MB).");
                        return;
                    }
                    var body = new MemoryStream();
                    body.Write(data.GetBuffer(), headLength + 4, (int)data.Length - headLength - 4);
                    if (body.Length < length && headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                    {
                        byte[] go = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                        stream.Write(go, 0, go.Length);
                    }
                    while (body.Length < length)
                    {
                        int n = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, length - body.Length));
                        if (n <= 0) return;
                        body.Write(buffer, 0, n);
                    }
                    string ip = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                    int status;
                    string text = Dispatch(first[0], first.Length > 1 ? first[1] : "/", Encoding.UTF8.GetString(body.ToArray()), ip, out status);
                    Answer(stream, status, text);
                    // Let the client close first (Connection: close), so the TIME_WAIT stays on
                    // its side and not on the listening port.
                    client.ReceiveTimeout = 5000;
                    while (stream.Read(buffer, 0, buffer.Length) > 0) { }
                }
                catch (Exception)
                {
                    // A broken connection ends only that exchange.
                }
            }
        }

        private static int IndexOf(byte[] data, int length, byte[] pattern)
        {
            for (int i = 0; i + pattern.Length <= length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }

        private static void Answer(Stream stream, int status, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text ?? "");
            string reason = status == 200 ? "OK" : status == 400 ? "Bad Request" : status == 404 ? "Not Found"
                : status == 405 ? "Method Not Allowed" : status == 411 ? "Length Required" : "Internal Server Error";
            string type = status == 200 ? "application/json" : "text/plain";
            string head = "HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: " + type + "; charset=utf-8\r\nContent-Length: "
                + body.Length + "\r\nConnection: close\r\n" + (status == 405 ? "Allow: POST\r\n" : "") + "\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        /// <summary>Handles one device event; returns the answer's text and HTTP status.</summary>
        internal string Dispatch(string method, string path, string json, string ip, out int status)
        {
            string name = path.Split('?')[0].Trim('/');
            if (method != "POST")
            {
                status = 405;
                return "The stand-in device posts events: POST /<EventName>.";
            }
            EventInfo ev = name.Length == 0 ? null : GetType().GetEvent(name, BindingFlags.Public | BindingFlags.Instance);
            if (ev == null)
            {
                status = 404;
                return GetType().Name + " has no device event named '" + name + "'.";
            }
            Type argsType = ev.EventHandlerType.GetMethod("Invoke").GetParameters()[1].ParameterType;
            object args = Activator.CreateInstance(argsType);
            argsType.GetProperty("IPAddress").SetValue(args, ip);
            PropertyInfo input = argsType.GetProperty("Request") ?? argsType.GetProperty("Report");
            PropertyInfo output = argsType.GetProperty("Response");
            object request = null;
            string text;
            try
            {
                if (!string.IsNullOrWhiteSpace(json)) request = JsonConvert.DeserializeObject(json, input.PropertyType, StandInJson.Reading);
                if (request == null) request = Activator.CreateInstance(input.PropertyType);
                input.SetValue(args, request);
                Delegate handler = null;
                for (Type t = GetType(); t != null && handler == null; t = t.BaseType)
                {
                    FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                    if (field != null) handler = field.GetValue(this) as Delegate;
                }
                if (handler == null) throw new InvalidOperationException("No handler is attached to " + GetType().Name + "." + name + ".");
                try { handler.DynamicInvoke(this, args); }
                catch (TargetInvocationException e) { throw e.InnerException ?? e; }
                object response = output == null ? null : output.GetValue(args);
                text = response == null ? "{}" : JsonConvert.SerializeObject(response, StandInJson.Writing);
                status = 200;
                var begin = request as SessionBeginRequest;
                var result = response as DeviceResponse;
                if (begin != null && result != null && result.Result && !string.IsNullOrEmpty(begin.SessionID))
                {
                    SessionRegistry.Open(new StandInSession { Server = this, Begin = begin, Info = CreateInfo(begin) });
                    RefreshInfos();
                }
            }
            catch (JsonException e)
            {
                status = 400;
                text = "Invalid JSON for " + name + ": " + e.Message;
            }
            catch (Exception e)
            {
                status = 500;
                text = e.Message;
            }
            if (name == "SessionEnd" && request is DeviceRequest && SessionRegistry.Close(((DeviceRequest)request).SessionID))
                RefreshInfos();
            SDKServicePointManager.Log.Write("event:" + name, new
            {
                server = GetType().Name,
                port = Port,
                ip,
                request = request != null ? StandInJson.Token(request) : (object)json,
                status,
                response = status == 200 ? (object)Newtonsoft.Json.Linq.JToken.Parse(text) : text,
            });
            return text;
        }

        /// <summary>The server's application setting info for a session it opened (null: none).</summary>
        internal virtual object CreateInfo(SessionBeginRequest begin) { return null; }

        /// <summary>The server's ApplicationSettingInfos collection (null: it has none).</summary>
        internal virtual IList InfoList { get { return null; } }

        /// <summary>The open session with this ID that this server began, or null.</summary>
        internal StandInSession FindSession(string sessionID)
        {
            StandInSession s = SessionRegistry.Find(sessionID);
            return s != null && s.Server == this ? s : null;
        }

        /// <summary>Refills InfoList in place: one entry per application among the open sessions.</summary>
        private void RefreshInfos()
        {
            IList list = InfoList;
            if (list == null) return;
            lock (list)
            {
                list.Clear();
                foreach (StandInSession s in SessionRegistry.Of(this)
                    .GroupBy(x => x.Begin.ApplicationNo + "\n" + x.Begin.ApplicationID).Select(g => g.First()))
                    list.Add(s.Info);
            }
        }
    }
}
