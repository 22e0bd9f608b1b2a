// Stand-in for the printer SDK / device (written from the project's calls, not the maker's SDK).
// The device's session registry, shared by every stand-in listening server in the process: a
// session opens when a server answers SessionBegin with Result true and closes at SessionEnd.
// Requests the application sends to the device (StartJobRequest, CloseBrowserApplicationRequest,
// ...) are accepted when the device answers at the address (this machine) and their SessionID is
// open here; otherwise refused with a Nack. Every request received is one "request:<Type>" line
// in the SDK log, with the whole request. Also the JSON settings of the stand-in device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace KONICAMINOLTA.OpenAPISDK.Servers
{
    internal sealed class StandInSession
    {
        internal StandInServer Server;
        internal SessionBeginRequest Begin;
        internal object Info;
        internal object SelectedPrintSetting;
    }

    internal static class SessionRegistry
    {
        private static readonly Dictionary<string, StandInSession> sessions = new Dictionary<string, StandInSession>(StringComparer.Ordinal);

        internal static void Open(StandInSession session)
        {
            lock (sessions) sessions[session.Begin.SessionID] = session;
        }

        internal static bool Close(string sessionID)
        {
            lock (sessions) return sessionID != null && sessions.Remove(sessionID);
        }

        internal static StandInSession Find(string sessionID)
        {
            StandInSession s = null;
            lock (sessions) if (sessionID != null) sessions.TryGetValue(sessionID, out s);
            return s;
        }

        internal static List<StandInSession> Of(StandInServer server)
        {
            lock (sessions) return sessions.Values.Where(s => s.Server == server).ToList();
        }
    }

    internal static class DeviceRequests
    {
        internal const string Unreachable = "ConnectionError";
        internal const string UnknownSession = "InvalidSessionID";

        /// <summary>The device's answer to one request: null when accepted, else the Nack.</summary>
        internal static DeviceNack Receive(object request, string ip, string sessionID)
        {
            string kind = request.GetType().Name;
            if (!Device.IsThisMachine(ip))
                return new DeviceNack { OpenAPIMesaageName = kind, ErrorCode = Unreachable, Description = "No device answers at " + ip + "." };
            DeviceNack nack = null;
            if (SessionRegistry.Find(sessionID) == null)
                nack = new DeviceNack { OpenAPIMesaageName = kind, ErrorCode = UnknownSession, Description = "No session '" + sessionID + "' is open on the device." };
            SDKServicePointManager.Log.Write("request:" + kind, new { ip, accepted = nack == null, nack, request = StandInJson.Token(request) });
            return nack;
        }

        /// <summary>Runs work on a background thread; an exception (e.g. from the caller's callback) is logged, never thrown.</summary>
        internal static void Later(string kind, Action work)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try { work(); }
                catch (Exception e) { SDKServicePointManager.Log.Write("callback-error:" + kind, new { error = e.ToString() }); }
            });
        }
    }

    internal static class StandInJson
    {
        internal static readonly JsonSerializerSettings Reading = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() },
        };

        /// <summary>Enums by name; "$type" (short class name) where an object's class differs from the declared one.</summary>
        internal static readonly JsonSerializerSettings Writing = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() },
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new ShortNames(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        internal static JToken Token(object value)
        {
            return value == null ? JValue.CreateNull() : JToken.FromObject(value, JsonSerializer.Create(Writing));
        }

        private sealed class ShortNames : DefaultSerializationBinder
        {
            public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = null;
                typeName = serializedType.Name;
            }
        }
    }
}
