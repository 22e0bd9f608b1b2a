/*
 * Exposes SOAP web methods that report on, start and stop three singleton listener services: scan
 * browser, pull print and native Type-D. Each start method starts its service only when it is not
 * already running. Before starting, it hands the scan and Type-D services their FTP settings. It
 * answers with a readable message instead of throwing on a failed start. The All methods call the
 * single-service methods in a fixed order and return their messages in that order, and the Running
 * methods are what the start methods consult.
 */
using System;
using System.Web;
using System.Web.Services;
using WelsaRix.OpenApi.Web.AppCode;

namespace OAPI37.WebServices
{
    /// <summary>
    /// Summary description for OAPIService
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.None)]
    [System.ComponentModel.ToolboxItem(false)]
    public class OAPIService : System.Web.Services.WebService
    {
        #region Methods for Managing OAPI Services

        [WebMethod]
        public string[] CheckAllStatus()
        {
            // Slots are fixed by position: 0 is the scan service, 1 pull print, 2 native Type-D,
            // each holding "ServiceRunning" or "ServiceStopped"; all three are always filled.
            string[] ret = new string[3];
            if (ScanBrowserService.Instance.IsServiceStarted())
            {
                ret[0] = "ServiceRunning";
            }
            else
            {
                ret[0] = "ServiceStopped";
            }
            if (PullPrintBrowserService.Instance.IsServiceStarted())
            {
                ret[1] = "ServiceRunning";
            }
            else
            {
                ret[1] = "ServiceStopped";
            }
            if (NativeTypeDService.Instance.IsServiceStarted())
            {
                ret[2] = "ServiceRunning";
            }
            else
            {
                ret[2] = "ServiceStopped";
            }
            return ret;
        }

        [WebMethod]
        public bool ScanBrowserRunning()
        {
            if (ScanBrowserService.Instance.IsServiceStarted()) return true;
            return false;
        }

        [WebMethod]
        public bool PullPrintBrowserRunning()
        {
            if (PullPrintBrowserService.Instance.IsServiceStarted()) return true;
            return false;
        }

        [WebMethod]
        public bool NativeTypeDRunning()
        {
            if (NativeTypeDService.Instance.IsServiceStarted()) return true;
            return false;
        }

        [WebMethod]
        public string[] StartAllService(int scanBrowserPort, int pullPrintPort, int nativeTypeDPort,
            string ftpAddress, int ftpPort, string ftpDirectory,
            string ftpUsername, string ftpPassword, bool useAnonymous,
            bool useProxy, bool usePassive, bool useSsl)
        {
            // All three starts are attempted whatever the earlier ones returned, so with scan
            // already running index 0 holds its no-action message while the other two report their
            // own outcome. Pull print gets only its port and SSL flag, since it takes no FTP
            // settings.
            return new string[]
            {
                StartScanBrowserService(scanBrowserPort, ftpAddress, ftpPort, ftpDirectory, ftpUsername, ftpPassword, useAnonymous, useProxy, usePassive, useSsl),
                StartPullPrintBrowserService(pullPrintPort, useSsl),
                StartNativeTypeDService(nativeTypeDPort, ftpAddress, ftpPort, ftpDirectory, ftpUsername, ftpPassword, useAnonymous, useProxy, usePassive, useSsl)
            };
        }

        [WebMethod]
        public string StartScanBrowserService(int scanBrowserPort, string ftpAddress, int ftpPort, string ftpDirectory,
            string ftpUsername, string ftpPassword, bool useAnonymous,
            bool useProxy, bool usePassive, bool useSsl)
        {
            string result = string.Empty;
            // FTP settings are applied only on this not-running path, so calling again with new
            // settings while the service runs leaves the old ones in place.
            if (!this.ScanBrowserRunning())
            {
                ScanBrowserService.Instance.UpdateFTPServerSetting(ftpAddress, ftpPort, ftpDirectory, ftpUsername, ftpPassword, useAnonymous, useProxy, usePassive);
                // A false return becomes a failure message; on success the port is echoed in the
                // text, so port 8080 gives "...listen the port 8080."
                if (ScanBrowserService.Instance.StartService(useSsl, scanBrowserPort))
                {
                    result = "WelsaRix OAPI Scan Service started to listen the port " + scanBrowserPort + ".";
                }
                else
                {
                    result = "Failed to start WelsaRix OAPI Scan Service";
                }
            }
            else
            {
                result = "WelsaRix OAPI Scan Service is currently running - No action taken";
            }
            return result;
        }

        [WebMethod]
        public string StartPullPrintBrowserService(int pullPrintPort, bool useSsl)
        {
            string result = string.Empty;
            if (!this.PullPrintBrowserRunning())
            {
                if (PullPrintBrowserService.Instance.StartService(useSsl, pullPrintPort))
                {
                    result = "WelsaRix OAPI PullPrint Service started to listen the port " + pullPrintPort + ".";
                }
                else
                {
                    result = "Failed to start WelsaRix OAPI PullPrint Service";
                }
            }
            else
            {
                result = "WelsaRix OAPI PullPrint Service currently running - No action taken";
            }
            return result;
        }

        [WebMethod]
        public string StartNativeTypeDService(int nativeTypeDPort, string ftpAddress, int ftpPort, string ftpDirectory,
            string ftpUsername, string ftpPassword, bool useAnonymous,
            bool useProxy, bool usePassive, bool useSsl)
        {
            string result = string.Empty;
            // Same check, configure, then start order as the scan service, using its own FTP
            // settings call.
            if (!this.NativeTypeDRunning())
            {
                NativeTypeDService.Instance.UpdateFtpServerSetting(ftpAddress, ftpPort, ftpDirectory, ftpUsername, ftpPassword, useAnonymous, useProxy, usePassive);
                if (NativeTypeDService.Instance.StartService(useSsl, nativeTypeDPort))
                {
                    result = "WelsaRix OAPI Native Type-D Service started to listen the port " + nativeTypeDPort + ".";
                }
                else
                {
                    result = "Failed to start WelsaRix OAPI Native Type-D Service";
                }
            }
            else
            {
                result = "Welsarix OAPI Native Type-D Service is currently running - No action taken";
            }
            return result;
        }

        [WebMethod]
        public string[] StopAllService()
        {
            // Stops run in the same order as the status slots and the start messages, and each is
            // attempted regardless of the others.
            return new string[]
            {
                StopScanBrowserService(),
                StopPullPrintBrowserService(),
                StopNativeTypeDService()
            };
        }

        [WebMethod]
        public string StopScanBrowserService()
        {
            // stop scan browser 
            string result = "WelsaRix OAPI Scan Service Stopped";
            // The message is fixed before this call and returned without checking whether the
            // service was running beforehand.
            ScanBrowserService.Instance.StopService();
            return result;
        }

        [WebMethod]
        public string StopPullPrintBrowserService()
        {
            string result = "WelsaRix OAPI PullPrint Service Stopped";
            // As with the scan service, the stop message is constant.
            PullPrintBrowserService.Instance.StopService();
            return result;
        }

        [WebMethod]
        public string StopNativeTypeDService()
        {
            string result = "WelsaRix OAPI Native Type-D Service Stopped";
            NativeTypeDService.Instance.StopService();
            return result;
        }

        #endregion
    }
}
