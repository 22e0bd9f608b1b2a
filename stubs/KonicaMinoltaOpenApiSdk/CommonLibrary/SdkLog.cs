// Stand-in for the KONICA MINOLTA OpenAPI SDK (written from the project's calls, not the maker's SDK).
// SDK logging: SDKServicePointManager.Log writes one JSON line per request the stand-in device
// receives and per device event dispatched, appended to "sdk.log" in OutputDirectory (folder
// created as needed; '\' in the path is read as a directory separator).
using System;
using System.IO;
using Newtonsoft.Json;

namespace KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade
{
    public enum SDKLogLevel { Off, Fatal, Error, Warn, Info, Debug, Trace, All }

    public static class SDKServicePointManager
    {
        public static SdkLog Log { get; } = new SdkLog();
    }

    public class SdkLog
    {
        private readonly object sync = new object();

        public string OutputDirectory { get; set; }
        public SDKLogLevel LogLevel { get; set; } = SDKLogLevel.Debug;

        /// <summary>Appends one JSON line {"time","kind","data"} to sdk.log (nothing when LogLevel is Off).</summary>
        internal void Write(string kind, object data)
        {
            if (LogLevel == SDKLogLevel.Off) return;
            try
            {
                string line = JsonConvert.SerializeObject(new { time = DateTime.Now.ToString("o"), kind, data },
                    new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                string dir = OutputDirectory;
                if (string.IsNullOrEmpty(dir)) dir = AppDomain.CurrentDomain.BaseDirectory;
                dir = dir.Replace('\\', Path.DirectorySeparatorChar);
                lock (sync)
                {
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(Path.Combine(dir, "sdk.log"), line + Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // Logging never breaks the caller.
            }
        }
    }
}
