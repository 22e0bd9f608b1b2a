/*
 * Carries a power status and an IP address for a device power change, with a matching handler
 * delegate; the fields start false and null.
 */
using System;

namespace WelsaRix.OpenApi.CommonLib
{
    public delegate void MFPPowerChangedNotifyEventHandler(object sender, MfpPowerChangedNotifyEventArgs e);

    public class MfpPowerChangedNotifyEventArgs : EventArgs
    {
        private bool mPowerStatus;
        public bool PowerStatus { get => mPowerStatus; set => mPowerStatus = value; }

        private string mIPAddress;
        public string IPAddress { get => mIPAddress; set => mIPAddress = value; }
    }
}
