/*
 * Describes one device found by a search: its IP address, its product name, and whether its
 * version is supported, which defaults to false.
 */
namespace WelsaRix.OpenApi.CommonLib
{
    public class SearchMfpInfo
    {
        private string mIPAddress;
        public string IPAddress { get => mIPAddress; set => mIPAddress = value; }

        private string mProductName;
        public string ProductName { get => mProductName; set => mProductName = value; }

        private bool mIsVersionSupported;
        public bool IsVersionSupported { get => mIsVersionSupported; set => mIsVersionSupported = value; }
    }
}
