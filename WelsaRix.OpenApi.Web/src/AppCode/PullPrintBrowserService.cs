/*
 * Runs a pull-print server for multifunction devices as one shared instance, driven both by events
 * the device raises and by calls from the web application. Construction sets up SDK logging, the
 * certificate path and TLS 1.2 and wires the event handlers; StartService must then be called
 * before any device can connect. The web side shows the print-setting screen, enables job start,
 * sends start-job requests and closes the application. The device events store the chosen
 * settings, send the file as a raw job and delete it once the job ends. Session application
 * number, node and current file path live in fields that each new session or job overwrites.
 */
using log4net.Appender;
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ComponentModel;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using log4net;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.DevRequests;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.AppRequests;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.PrintSettings;
using KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.IF.DeviceCommunicationSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;


namespace WelsaRix.OpenApi.Web.AppCode
{
    /// <summary>
    /// Only one instance can exist (private constructor, static field), so every device and web
    /// request shares the same server object and the same session fields below.
    /// </summary>
    public class PullPrintBrowserService
    {
        protected static readonly ILog Log = LogManager.GetLogger(typeof(PullPrintBrowserService));

        /// <summary>
        /// Created by the static initializer on first use of the class, which runs the constructor
        /// and its settings lookup; an exception there surfaces as a TypeInitializationException
        /// and leaves the type unusable for the rest of the process.
        /// </summary>
        private static readonly PullPrintBrowserService mInstance = new PullPrintBrowserService();

        /// <summary>
        /// Owns the listening service and the per-session data (application settings, users, print
        /// settings) that the public methods look up by session ID.
        /// </summary>
        PullPrintBrowserServer mPullPrintServer;
        SortedList mFileIDList;
        /// <summary>
        /// Path of the file to print, set by PullPrintStartJob and read by OnJobStart to send it
        /// and by OnJobStatusNotify to delete it; a later call replaces it for every session.
        /// </summary>
        string mFilePath;
        /// <summary>
        /// Set from each SessionBegin, so it holds the most recently connected session's number
        /// only, and stays 0 until the first one arrives.
        /// </summary>
        int mMfpApplicationNo;
        /// <summary>
        /// Node of the last device session; OnJobStart passes it as the pull-print node of the raw
        /// send.
        /// </summary>
        string mMfpNode;
        readonly string mMfpApplicationId;

        /// <summary>
        /// Private, so Instance is the only way to reach the service.
        /// </summary>
        PullPrintBrowserService()
        {
            CreatePullPrintBrowserServiceManager();
        }

        #region Properties
        public static PullPrintBrowserService Instance
        {
            get
            {
                return PullPrintBrowserService.mInstance;
            }
        }
        public int MfpApplicationNo
        {
            get
            {
                return mMfpApplicationNo;
            }
        }
        #endregion

        /// <summary>
        /// Sets the process-wide SDK log directory and level, points the server at a certificate
        /// under bin, fixes TLS 1.2, then subscribes the handlers; nothing listens until
        /// StartService runs.
        /// </summary>
        private void CreatePullPrintBrowserServiceManager()
        {
            mPullPrintServer = new PullPrintBrowserServer();
            // BaseDirectory normally ends in a separator, so with a base of C:\site\ the logs go
            // to C:\site\Log\PullPrintBrowser.
            SDKServicePointManager.Log.OutputDirectory = AppDomain.CurrentDomain.BaseDirectory + @"Log\PullPrintBrowser";
            // The configured text must name an SDKLogLevel member; any other value makes
            // Enum.Parse throw during construction.
            SDKServicePointManager.Log.LogLevel = (SDKLogLevel)System.Enum.Parse(typeof(SDKLogLevel), Properties.Settings.Default.SDKLogLevel);

            // StartService checks this file for existence only when SSL is requested.
            mPullPrintServer.CertificateFilePath = AppDomain.CurrentDomain.BaseDirectory + @"bin" + Path.DirectorySeparatorChar + @"syoumei.p12";
            mPullPrintServer.SslProtocolType = SslProtocolType.Tls12;

            // Handlers are attached before StartService can be called, so events from the first
            // connection are already handled.
            mPullPrintServer.SessionBegin += new SessionBeginEventHandler(OnSessionBegin);
            mPullPrintServer.JobStart += new JobStartWithBrowserEventHandler(OnJobStart);
            mPullPrintServer.PrintLimitNotify += new PrintLimitNotifyEventHandler(OnPrintLimitNotify);
            mPullPrintServer.JobStatusNotify += new JobStatusNotifyEventHandler(OnJobStatusNotify);
            mPullPrintServer.JobStartConfirm += new JobStartConfirmEventHandler(OnJobStartConfirm);
            mPullPrintServer.PrintSettingScreenClose += new PrintSettingScreenCloseEventHandler(OnPrintSettingScreenClose);
            mPullPrintServer.SessionEnd += new SessionEndEventHandler(OnSessionEnd);
        }
        /// <summary>
        /// Returns false without changing Ssl or Port when SSL is asked for and the certificate
        /// file is missing; otherwise applies both settings and turns any exception from the server
        /// start into a logged false.
        /// </summary>
        public bool StartService(bool sslEnabled, int openApiPort)
        {
            if (sslEnabled && !File.Exists(mPullPrintServer.CertificateFilePath))
            {
                Log.Error("Application server certificate file not found.");
                return false;
            }
            mPullPrintServer.Ssl = sslEnabled;
            mPullPrintServer.Port = openApiPort;
            try
            {
                mPullPrintServer.StartService();
            }catch(Exception ex)
            {
                Log.ErrorFormat("Failed to start PullPrint service. Error: {0}",ex.Message);
                return false;
            }
            return true;
        }

        public void StopService()
        {
            mPullPrintServer.StopService();
        }

        /// <summary>
        /// Accepts every session and records its application number and node in the shared fields,
        /// replacing those of any earlier session.
        /// </summary>
        void OnSessionBegin(object sender, SessionBeginEventArgs e)
        {
            e.Response.Result = true;
            mMfpApplicationNo = e.Request.ApplicationNo;
            mMfpNode = e.Request.MfpNode;
            Log.InfoFormat("DeviceConnect from : {0}", e.IPAddress);
            Log.InfoFormat("Application No : {0}", e.Request.ApplicationNo);
            Log.InfoFormat("MfpNode : {0}", e.Request.MfpNode);
        }

        /// <summary>
        /// Only logs the colour and monochrome limits and accepts; the limits do not change any
        /// print setting here.
        /// </summary>
        void OnPrintLimitNotify(object sender, PrintLimitNotifyEventArgs e)
        {
            Log.InfoFormat("PrintLimitNotify from {0}", e.IPAddress);
            Log.InfoFormat("Color Print : {0}", e.Request.PrintLimit.AllowColorPrint);
            Log.InfoFormat("Bw Print    : {0}", e.Request.PrintLimit.AllowMonochromePrint);

            e.Response.Result = true;
        }

        /// <summary>
        /// Sends the file named by mFilePath to the device as a raw job on port 9100, the usual raw
        /// printing port, with the device's PJL commands and the node from the last SessionBegin;
        /// the outcome arrives later in OnSendToRawResultEventHandler.
        /// </summary>
        void OnJobStart(object sender, JobStartWithBrowserEventArgs e)
        {
            Log.InfoFormat("JobStart Request from {0}", e.IPAddress);
            SendToRawRequest req = new SendToRawRequest();
            req.AppNodeInPullPrint = mMfpNode;
            req.PjlCommands = e.Request.PjlCommands;
            if (int.TryParse(e.Request.UserID, out int userID))
            {
                // Only the first authentication slot is filled, when UserID is a number.
                req.AuthenticationParameters[0] = userID;
            }
            // Compared after upper-casing, so "pdf" and "PDF" both select PDF; any value other
            // than TIF or PDF leaves FileFormat as the new request set it.
            switch (Properties.Settings.Default.PrintFileType.ToUpper())
            {
                case "TIF":
                    req.FileFormat = PrintFileFormat.TIFF;
                    break;
                case "PDF":
                    req.FileFormat = PrintFileFormat.PDF;
                    break;
            }
            try
            {
                // Both names come from mFilePath as set by the latest PullPrintStartJob call; without
                // one there is nothing to send. FileName drops the extension, so "C:\fax\doc.pdf"
                // is sent as "doc".
                req.FileName = Path.GetFileNameWithoutExtension(mFilePath);
                req.FilePath = Path.GetFullPath(mFilePath);
                req.Send(e.IPAddress, 9100, OnSendToRawResultEventHandler);
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("[OnJobStart] - {0}", ex.Message);
            }
            // The device is acknowledged even when the request could not be built or sent, so a
            // failed raw send shows up only in the log.
            e.Response.Result = true;
        }

        /// <summary>
        /// Builds a start-job request from the session's application settings, adding the session
        /// user's ID and name when the application uses authentication, and the print setting saved
        /// by OnPrintSettingScreenClose when there is one.
        /// </summary>
        void OnJobStartConfirm(object sender, JobStartConfirmEventArgs e)
        {
            Log.InfoFormat("Confirm Start Job Request from {0}", e.IPAddress);

            // The confirmation is acknowledged before the start request is built; a failed send
            // turns the answer into a refusal.
            e.Response.Result = true;

            StartJobRequest req = new StartJobRequest();
            // Looked up by the confirmation's own session ID rather than the shared fields, so
            // this part follows the confirming session.
            PullApplicationSettingInfo appSetting = mPullPrintServer.GetApplicationSettingInfo(e.Request.SessionID);
            req.ApplicationNo = appSetting.No;
            req.ApplicationID = appSetting.ID;
            req.SessionID = e.Request.SessionID;
			if(appSetting.AuthenticationType == ApplicationAuthenticationType.Authentication)
			{
				req.UserID = mPullPrintServer.GetPullPrintUser(e.Request.SessionID).UserID;
				req.UserName = mPullPrintServer.GetPullPrintUser(e.Request.SessionID).UserName;
			}


            SelectedPrintSetting setting = mPullPrintServer.GetSelectedPrintSetting(e.Request.SessionID);
            // Without a saved selection a fixed fallback is sent: one copy, monochrome, duplex,
            // tray 1 in and out, grouped, staple and punch on, stamps and copy protection off;
            // PullPrintStartJob's fallback uses colour and simplex instead.
            if(setting!=null)
            {
                req.PrintSetting = setting;
            }
            else
            {
                req.PrintSetting.Assortment.Value = PrintAssortmentType.OneSort;
                req.PrintSetting.Color.Value = PrintColorType.Monochrome;
                req.PrintSetting.Copies = 1;
                req.PrintSetting.CopyProtect.Value = PrintOnOffType.Off;
                req.PrintSetting.DateStamp.Value = PrintOnOffType.Off;
                req.PrintSetting.Duplex.Value = PrintDuplexType.Duplex;
                req.PrintSetting.MediaSource.Value = PrintMediaSourceType.Tray1;
                req.PrintSetting.OutputStyle.Value = PrintOutputStyleType.Group;
                req.PrintSetting.OutputTray.Value = PrintOutputTrayType.Tray1;
                req.PrintSetting.PageStamp.Value = PrintOnOffType.Off;
                req.PrintSetting.PaperFold.Value = PrintPaperFoldType.Off;
                req.PrintSetting.Punch.Value = PrintPunchType.On;
                req.PrintSetting.Staple.Value = PrintStapleType.On;
            }
            try
            {
                // The device's answer comes back through OnStartJobResponseEventHandler; only an
                // exception thrown here turns the confirmation into a refusal.
                req.Send(e.IPAddress, 500, new StartJobResponseEventHandler(OnStartJobResponseEventHandler));
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("[OnJobStartConfirm] - {0}",ex.Message);
                e.Response.Result = false;
            }
            Log.Info("End JobStartConfirm job.");
        }

        /// <summary>
        /// Logs one of three outcomes: success, failure with the attached exception's message, or a
        /// plain failure when no exception is attached.
        /// </summary>
        private void OnStartJobResponseEventHandler(object sender, StartJobResponseEventArgs e)
        {
            if (e.Result)
            {
                Log.Info("StartJobRequest response is Success.");
                return;
            }

            if(e.Exception != null)
            {
                Log.ErrorFormat("[StartJobResponse] - {0}",e.Exception.Message);
                return;
            }
            Log.Error("[StartJobResponse] - Failure");            
        }

        /// <summary>
        /// Reports the raw send started in OnJobStart; the null-conditional leaves the message
        /// blank when a failure carries no exception, and the file name is logged either way.
        /// </summary>
        void OnSendToRawResultEventHandler(object sender, SendToRawResultEventArgs e)
        {
            if (e.Result)
                Log.Info("[SendToRaw] - Success");
            else
                Log.ErrorFormat("[SendToRaw] - {0}", e.Exception?.Message);
                
            Log.InfoFormat("[SendToRaw] - FileName: {0}", e.SendToRawRequest.FileName);
        }

        /// <summary>
        /// Deletes the current file only on Completed or Interrupted; other statuses are just
        /// logged. Because mFilePath is shared, the file removed is the one set by the latest
        /// PullPrintStartJob, whichever job reported.
        /// </summary>
        void OnJobStatusNotify(object sender, JobStatusNotifyEventArgs e)
        {
            Log.InfoFormat("JobStatus from {0}", e.IPAddress);
            Log.InfoFormat("JobID  : {0}", e.Report.JobID);
            Log.InfoFormat("Status : {0}", e.Report.Status);

            if (e.Report.Status.Equals(JobStatusType.Completed) || e.Report.Status.Equals(JobStatusType.Interrupted))
            {
                try
                {
                    // File.Delete does not throw for a missing file; a null path, a locked file or
                    // a denied access throws and is logged below.
                    File.Delete(mFilePath);
                }
                catch(Exception ex)
                {
                    Log.ErrorFormat("FileDelete Failed : {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Accepts the close and stores the chosen setting against the session, where
        /// OnJobStartConfirm, PullPrintStartJob and GetSelectedPullPrintSettings later read it.
        /// </summary>
        void OnPrintSettingScreenClose(object sender, PrintSettingScreenCloseEventArgs e)
        {
            Log.InfoFormat("[PrintSettingScreenClose] from " + e.IPAddress);

            e.Response.Result = true;

            mPullPrintServer.SetSelectedPrintSetting(e.Request.SessionID, e.Request.PrintSetting);
        }

        void OnSessionEnd(object sender, SessionEndEventArgs e)
        {
            Log.InfoFormat("DeviceDisconnect from {0}", e.IPAddress);
            Log.InfoFormat("Session ID : {0}", e.Report.SessionID);
        }

        /// <summary>
        /// Asks the device to close the browser application for the session; returns Send's result,
        /// with any exception logged and turned into false.
        /// </summary>
        public bool PullPrintJobEnd(String ipAddress, String sessionID, int appNo)
        {
            Log.InfoFormat("Application close notify from {0}",ipAddress);
            CloseBrowserApplicationRequest req = new CloseBrowserApplicationRequest();
            req.ApplicationNo = appNo;
            req.ApplicationID = mMfpApplicationId;
            req.SessionID = sessionID;

            Log.Info(" Close Browser Application request sending to MFP.");
            try
            {
                if (req.Send(ipAddress))
                {
                    Log.Info("[PullPrintJobEnd] - Success");
                    return true;
                }
                Log.Error("[PullPrintJobEnd] - Failure");
                return false;
            }catch(Exception ex) 
            {
                Log.ErrorFormat("[PullPrintJobEnd] - {0}", ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Same per-session lookup that OnJobStartConfirm and PullPrintJobConfirm use for the
        /// application number and ID.
        /// </summary>
        public PullApplicationSettingInfo GetAppSettingInfo(string sessionID)
        {
            return mPullPrintServer.GetApplicationSettingInfo(sessionID);
        }

        /// <summary>
        /// Asks the device to show its print-setting screen for the session, offering either the
        /// setting the server already holds for it or the full default list below; returns Send's
        /// result, or false on exception.
        /// </summary>
        public bool PullPrintSetting(String ipAddress, String sessionID, int appNo)
        {
            Log.DebugFormat("Pullprint setting request: IP:{0}|SessionID:{1}|AppNo:{2}", ipAddress, sessionID, appNo);
            ChangeScreenToPrintSettingRequest req = new ChangeScreenToPrintSettingRequest();
            req.ApplicationNo = appNo;
            req.ApplicationID = mMfpApplicationId;
            req.SessionID = sessionID;

            // This is the set of offered options, not the SelectedPrintSetting that
            // OnPrintSettingScreenClose later stores from the user's choice.
            PrintSetting printSetting = mPullPrintServer.GetPrintSetting(sessionID);
            if (printSetting != null)
            {
                Log.DebugFormat("Retrive printer setting for PP: {0}", printSetting.Enabled);
                req.PrintSetting = printSetting;
            }
            else
            {
                //printer setting
                req.PrintSetting.Enabled = true;

                // Each option group follows one pattern: AllowEdit and Visible expose it on the
                // panel, the Selectable flags list the choices offered and Default preselects one.
                req.PrintSetting.Assortment.AllowEdit = true;
                req.PrintSetting.Assortment.Visible = true;
                req.PrintSetting.Assortment.Selectable.OneSort = true;
                req.PrintSetting.Assortment.Selectable.TwoSort = true;
                req.PrintSetting.Assortment.Default = PrintAssortmentType.TwoSort;

                req.PrintSetting.Color.AllowEdit = true;
                req.PrintSetting.Color.Visible = true;
                req.PrintSetting.Color.Selectable.Color = true;
                req.PrintSetting.Color.Selectable.Monochrome = true;
                req.PrintSetting.Color.Default = PrintColorType.Color;

                req.PrintSetting.Copies.AllowEdit = true;
                req.PrintSetting.Copies.Visible = true;
                req.PrintSetting.Copies.Count = 1;

                req.PrintSetting.CopyProtect.AllowEdit = true;
                req.PrintSetting.CopyProtect.Visible = true;
                req.PrintSetting.CopyProtect.Selectable.Off = true;
                req.PrintSetting.CopyProtect.Selectable.On = true;
                req.PrintSetting.CopyProtect.Default = PrintOnOffType.Off;

                req.PrintSetting.DateStamp.Visible = true;
                req.PrintSetting.DateStamp.AllowEdit = true;
                req.PrintSetting.DateStamp.Selectable.On = true;
                req.PrintSetting.DateStamp.Selectable.Off = true;
                req.PrintSetting.DateStamp.Default = PrintOnOffType.Off;
                req.PrintSetting.DateStamp.Color.Selectable.Black = true;
                req.PrintSetting.DateStamp.Color.Selectable.Blue = true;
                req.PrintSetting.DateStamp.Color.Default = PrintStampColorType.Black;
                req.PrintSetting.DateStamp.DateFormat.Selectable.dMMMyyyy = true;
                req.PrintSetting.DateStamp.DateFormat.Selectable.MMMdyyyy = true;
                req.PrintSetting.DateStamp.DateFormat.Default = PrintDateFormatType.dMMMyyyy;
                req.PrintSetting.DateStamp.TimeFormat.Selectable.Hm = true;
                req.PrintSetting.DateStamp.TimeFormat.Default = PrintTimeFormatType.HmAMPM;
                req.PrintSetting.DateStamp.Position.Selectable.Center = true;
                req.PrintSetting.DateStamp.Position.Default = PrintStampPositionType.Center;
                req.PrintSetting.DateStamp.Pages.Selectable.AllPages = true;
                req.PrintSetting.DateStamp.Pages.Default = PrintDateStampPagesType.AllPages;

                req.PrintSetting.Duplex.AllowEdit = true;
                req.PrintSetting.Duplex.Visible = true;
                req.PrintSetting.Duplex.Selectable.Duplex = true;
                req.PrintSetting.Duplex.Selectable.Simplex = true;
                req.PrintSetting.Duplex.Default = PrintDuplexType.Simplex;

                //mediaSource
                req.PrintSetting.MediaSource.AllowEdit = true;
                req.PrintSetting.MediaSource.Visible = true;
                req.PrintSetting.MediaSource.Selectable.AutoSelect = true;
                req.PrintSetting.MediaSource.Selectable.ManualFeedTray = true;
                req.PrintSetting.MediaSource.Selectable.Tray1 = true;
                req.PrintSetting.MediaSource.Selectable.Tray2 = true;
                req.PrintSetting.MediaSource.Selectable.Tray3 = true;
                req.PrintSetting.MediaSource.Selectable.Tray4 = true;
                req.PrintSetting.MediaSource.Selectable.Tray5 = true;
                req.PrintSetting.MediaSource.Selectable.Tray6 = true;
                req.PrintSetting.MediaSource.Default = PrintMediaSourceType.Tray1;

                req.PrintSetting.OutputStyle.AllowEdit = true;
                req.PrintSetting.OutputStyle.Visible = true;
                req.PrintSetting.OutputStyle.Selectable.Group = true;
                req.PrintSetting.OutputStyle.Selectable.Sort = true;
                req.PrintSetting.OutputStyle.Default = PrintOutputStyleType.Group;

                req.PrintSetting.OutputTray.AllowEdit = true;
                req.PrintSetting.OutputTray.Visible = true;
                req.PrintSetting.OutputTray.Selectable.Tray1 = true;
                req.PrintSetting.OutputTray.Selectable.Tray2 = true;
                req.PrintSetting.OutputTray.Selectable.Tray3 = true;
                req.PrintSetting.OutputTray.Default = PrintOutputTrayType.Tray1;

                req.PrintSetting.PageStamp.AllowEdit = true;
                req.PrintSetting.PageStamp.Visible = true;
                req.PrintSetting.PageStamp.StartingChapterNumber = 1;
                req.PrintSetting.PageStamp.StartingPageNumber = 1;
                req.PrintSetting.PageStamp.Color.Selectable.Black = true;
                req.PrintSetting.PageStamp.Color.Selectable.Blue = true;
                req.PrintSetting.PageStamp.Color.Default = PrintStampColorType.Black;
                req.PrintSetting.PageStamp.Selectable.On = true;
                req.PrintSetting.PageStamp.Selectable.Off = true;
                req.PrintSetting.PageStamp.Default = PrintOnOffType.Off;
                req.PrintSetting.PageStamp.Position.Selectable.Center = true;
                req.PrintSetting.PageStamp.Position.Selectable.Left = true;
                req.PrintSetting.PageStamp.Position.Selectable.Right = true;
                req.PrintSetting.PageStamp.Position.Default = PrintStampPositionType.Center;
                req.PrintSetting.PageStamp.CoverSheet.Selectable.FrontAndBack = true;
                req.PrintSetting.PageStamp.CoverSheet.Selectable.BackOnly = true;
                req.PrintSetting.PageStamp.CoverSheet.Default = PrintPageStampCoverSheetType.BackOnly;
                req.PrintSetting.PageStamp.NumberType.Selectable.Type1 = true;
                req.PrintSetting.PageStamp.NumberType.Selectable.Type2 = true;
                req.PrintSetting.PageStamp.NumberType.Default = PrintPageStampNumberType.Type1;

                // Paper fold is hidden and locked, with Off as the only selectable choice and the
                // default.
                req.PrintSetting.PaperFold.AllowEdit = false;
                req.PrintSetting.PaperFold.Visible = false;
                req.PrintSetting.PaperFold.Selectable.Off = true;
                req.PrintSetting.PaperFold.Selectable.HalfFold = false;
                req.PrintSetting.PaperFold.Selectable.CenterStapleAndFold = false;
                req.PrintSetting.PaperFold.Selectable.TriFold = false;
                req.PrintSetting.PaperFold.Selectable.ZFold = false;
                req.PrintSetting.PaperFold.Default = PrintPaperFoldType.Off;

                req.PrintSetting.Staple.AllowEdit = true;
                req.PrintSetting.Staple.Visible = true;
                req.PrintSetting.Staple.Selectable.Center = true;
                req.PrintSetting.Staple.Selectable.Left = true;
                req.PrintSetting.Staple.Selectable.Off = true;
                req.PrintSetting.Staple.Selectable.On = true;
                req.PrintSetting.Staple.Selectable.Right = true;
                req.PrintSetting.Staple.Selectable.Side = true;
                req.PrintSetting.Staple.Default = PrintStapleType.On;

                req.PrintSetting.Punch.AllowEdit = true;
                req.PrintSetting.Punch.Visible = true;
                req.PrintSetting.Punch.Selectable.FourHole = true;
                req.PrintSetting.Punch.Selectable.Off = true;
                req.PrintSetting.Punch.Selectable.On = true;
                req.PrintSetting.Punch.Selectable.ThreeHole = true;
                req.PrintSetting.Punch.Selectable.TwoHole = true;
                req.PrintSetting.Punch.Default = PrintPunchType.On;
            }

            Log.Info("Sending request to change MFP panel screen to PrintSetting screen.");
            try
            {
                if (req.Send(ipAddress))
                {
                    Log.Info("[PullPrintSetting] - Success");
                    return true;
                }
                Log.Error("[PullPrintSetting] - Failure");
                // On a refusal the NACK's message name, error code and description are logged;
                // placeholder {2} prints first.
                Log.ErrorFormat("{2} NACK ERRCODE:{0} | DESC:{1}", req.NackError.ErrorCode, req.NackError.Description, req.NackError.OpenAPIMesaageName);
                return false;
            }catch(Exception ex)
            {
                Log.ErrorFormat("[PullPrintSetting] - {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Stores the caller's file list, then sends a request with AllowStartJob set, using the
        /// application number and ID the server holds for this session; returns Send's result, or
        /// false on exception.
        /// </summary>
        public bool PullPrintJobConfirm(String ipAddress, String sessionID, SortedList fileID)
        {
            mFileIDList = fileID;
            Log.InfoFormat("Job start confirmation from {0}", ipAddress);
            ChangeStartKeyStatusRequest req = new ChangeStartKeyStatusRequest();
            PullApplicationSettingInfo appSetting = mPullPrintServer.GetApplicationSettingInfo(sessionID);
            req.ApplicationNo = appSetting.No;
            req.ApplicationID = appSetting.ID;
            req.SessionID = sessionID;
            req.AllowStartJob = true;
            Log.Info("Sending the request to Change StartKey status.");
            try
            {
                if (req.Send(ipAddress))
                {
                    Log.Info("[PullPrintJobConfirm] - Success");
                    return true;
                }
                Log.Error("[PullPrintJobConfirm] - Failure");
                return false;
            }catch(Exception ex)
            {
                Log.ErrorFormat("[PullPrintJobConfirm] - Failure: {0}", ex.Message);
                return false;
            }
        }

        public SelectedPrintSetting GetSelectedPullPrintSettings(string sessionID)
        {
            return mPullPrintServer.GetSelectedPrintSetting(sessionID);
        }

        /// <summary>
        /// Sends the start-job request directly, using the application number passed in. mFilePath
        /// is replaced first, so OnJobStart and OnJobStatusNotify act on this path even if the send
        /// then fails.
        /// </summary>
        public bool PullPrintStartJob(String ipAddress, String sessionID, int appNo, string filePath)
        {
            Log.InfoFormat("Job start notify from {0}", ipAddress);

            StartJobRequest req = new StartJobRequest();
            mFilePath = filePath;
            req.ApplicationNo = appNo;
            req.ApplicationID = mMfpApplicationId;
            req.SessionID = sessionID;

            // Same lookup as OnJobStartConfirm; when found, copies, colour and duplex are logged
            // before the setting is used as is.
            SelectedPrintSetting setting = mPullPrintServer.GetSelectedPrintSetting(sessionID);
            if (setting != null)
            {
                Log.Info("Pull Print settings found!");
                Log.Info("Copies: " + setting.Copies);
                Log.Info("Color: " + setting.Color.Value.ToString());
                Log.Info("Duplex Type: " + setting.Duplex.Value.ToString());
                req.PrintSetting = setting;
            }
            else
            {
                Log.Info("Pull Print settings not found (using default settings)");

                req.PrintSetting.Assortment.Value = PrintAssortmentType.OneSort;
                req.PrintSetting.Color.Value = PrintColorType.Color;
                req.PrintSetting.Copies = 1;
                //copyProtect
                req.PrintSetting.CopyProtect.Value = PrintOnOffType.Off;
                // Values.Add appends, so each fresh request carries these two patterns while copy
                // protection itself stays off.
                req.PrintSetting.CopyProtect.Pattern.Values.Add(PrintCopyProtectPatternType.Cruler);
                req.PrintSetting.CopyProtect.Pattern.Values.Add(PrintCopyProtectPatternType.Circle);

                req.PrintSetting.DateStamp.Value = PrintOnOffType.Off;
                req.PrintSetting.Duplex.Value = PrintDuplexType.Simplex;

                req.PrintSetting.MediaSource.Value = PrintMediaSourceType.Tray1;

                req.PrintSetting.OutputStyle.Value = PrintOutputStyleType.Group;
                req.PrintSetting.OutputTray.Value = PrintOutputTrayType.Tray1;

                req.PrintSetting.PageStamp.Value = PrintOnOffType.Off;

                req.PrintSetting.PaperFold.Value = PrintPaperFoldType.Off;
                req.PrintSetting.Punch.Value = PrintPunchType.On;
                req.PrintSetting.Staple.Value = PrintStapleType.On;
            }

            Log.InfoFormat("Sending the start job request to the MFP.({0})", ipAddress);
            try
            {
                if (req.Send(ipAddress))
                {
                    Log.Info("[PullPrintStartJob] - Success");
                    return true;
                }
                Log.Error("[PullPrintStartJob] - Failure");
                return false;
            }catch(Exception ex)
            {
                Log.ErrorFormat("[PullPrintStartJob] - Failure : {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads back server state; Ssl and Port hold the values from the last StartService call
        /// that got past the certificate check.
        /// </summary>
        public bool IsServiceStarted()
        {
            return mPullPrintServer.IsStarted;
        }

        public bool IsSSLEnabled()
        {
            return mPullPrintServer.Ssl;
        }

        public int GetOpenAPIPort()
        {
            return mPullPrintServer.Port;
        }

        /// <summary>
        /// Lists the application settings the server knows, the same store that GetAppSettingInfo
        /// searches per session.
        /// </summary>
        public PullApplicationSettingInfoCollection GetApplicationList()
        {
            return mPullPrintServer.ApplicationSettingInfos;
        }
    }
}
