// Stand-in for the KONICA MINOLTA OpenAPI SDK (written from the project's calls, not the maker's SDK).
// Device search: SearchDevice raises EventSearchDevice once for the stand-in device
// (SearchDeviceInfo.IPAddress "127.0.0.1"), then once with EndFlg true, on a background thread.
// SearchCancel skips what is not yet raised (the EndFlg event still comes). A handler's exception is
// logged through SdkLog, never thrown into the search thread.
using System;
using System.Threading;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.SearchDeviceSettingNS;

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary
{
    public class SearchDeviceInfo { public string IPAddress { get; set; } }

    public class SearchDeviceEventArgs : EventArgs
    {
        public bool EndFlg { get; set; }
        public SearchDeviceInfo SearchDeviceInfo { get; set; }
    }

    public delegate void SearchDeviceEventHandler(object sender, SearchDeviceEventArgs e);

    public class SearchDeviceManager
    {
        private readonly object sync = new object();
        private Thread thread;
        private volatile bool cancel;

        public event SearchDeviceEventHandler EventSearchDevice;

        public void SearchDevice(SearchDeviceSetting setting)
        {
            lock (sync)
            {
                if (IsSearchRunning()) throw new InvalidOperationException("A search is already running.");
                cancel = false;
                Device.LogRequest("SearchDevice", null, setting);
                thread = new Thread(Search) { IsBackground = true, Name = "SearchDevice" };
                thread.Start();
            }
        }

        public bool IsSearchRunning()
        {
            Thread t = thread;
            return t != null && t.IsAlive;
        }

        public void SearchCancel()
        {
            cancel = true;
        }

        private void Search()
        {
            if (!cancel) Raise(new SearchDeviceEventArgs { EndFlg = false, SearchDeviceInfo = new SearchDeviceInfo { IPAddress = "127.0.0.1" } });
            Raise(new SearchDeviceEventArgs { EndFlg = true, SearchDeviceInfo = new SearchDeviceInfo() });
        }

        private void Raise(SearchDeviceEventArgs e)
        {
            Device.LogEvent("SearchDevice", e);
            try
            {
                EventSearchDevice?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                SDKServicePointManager.Log.Write("handlerError", new { eventName = "SearchDevice", error = ex.ToString() });
            }
        }
    }
}
