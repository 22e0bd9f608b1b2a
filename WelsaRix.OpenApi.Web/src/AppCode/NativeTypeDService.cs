/*
 * Runs a scan service that the multifunction device's SDK calls into: the device sends session,
 * authentication, screen, validation and transfer requests, and each handler fills the response
 * the device then shows or uses. The order is UpdateFtpServerSetting, then StartService; during a
 * session the device moves from the job ticket tile to a custom screen for fax details, where the
 * address book button runs a database search. Sessions share the stored FTP settings, the scan
 * defaults and the last application number, and the map from session ID to device node. Scan
 * defaults are reloaded from application settings at each session start, and the node map is
 * filled at session start and emptied at session end.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using WelsaRix.OpenApi.CommonLib;
using WelsaRix.OpenApi.Web.Properties;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.DevRequests;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.DeviceCommunicationSettingNS;
using log4net;

namespace WelsaRix.OpenApi.Web.AppCode
{
    public class NativeTypeDService
    {
        /// <summary>
        /// One shared object built when the type is first used; callers reach it through Instance.
        /// </summary>
        private static readonly NativeTypeDService mInstance = new NativeTypeDService();
        protected static readonly ILog Log = LogManager.GetLogger(typeof(NativeTypeDService));
        /// <summary>
        /// Replaced by a new server on each StartService call, so it is null until the first call.
        /// </summary>
        private ScanServer mScanTypeDServer;
        private SetupManager mSetupCommonManager;
        /// <summary>
        /// Never opened itself; LoadWelsaRixAB reads only its connection string and opens its own
        /// connection for each search.
        /// </summary>
        readonly SqlConnection sqlConnection = new SqlConnection(MpWS.gDatabaseConnection);

        /// <summary>
        /// Shared by all sessions, so it holds the application number of whichever session began
        /// last.
        /// </summary>
        private int mMfpApplicationNo;
        /// <summary>
        /// Filled by OnSessionBegin and emptied by OnSessionEnd; GetMFPUser reads it to stand in a
        /// node for the shared user. A concurrent dictionary lets separate handler calls update and
        /// read it without a lock.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> mMfpNodes = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// The three scan defaults are written by UpdateScanSetting, reset at every session start,
        /// and shown locked on the job ticket tile.
        /// </summary>
        private ScanFileType mScanFileType;
        private ScanColorType mScanColorType;
        private ScanResolutionType mResolutionType;

        // FTP
        private string mIPAddress;
        /// <summary>
        /// These FTP values are set only by UpdateFtpServerSetting and read only when the device
        /// asks for image transfer settings.
        /// </summary>
        private int mPort;
        private string mDirectory;
        private string mUserName;
        private string mPassword;

        /// <summary>
        /// When anonymous is set, the stored user name and password are not sent to the device.
        /// </summary>
        private bool mAnonymous;
        private bool mProxy;
        private bool mPassive;

        public static NativeTypeDService Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// Reads the shared value that the most recent SessionBegin stored; it is zero before any
        /// session.
        /// </summary>
        public int MfpApplicationNo
        {
            get { return mMfpApplicationNo; }
        }

        /// <summary>
        /// update FTP Server settings. use this before calling StartService()
        /// </summary>
        public void UpdateFtpServerSetting(string iPAddress, int port, string directory, string userName,
            string password, bool anonymous, bool proxy, bool passive)
        {
            // Values are stored as given, with no checks; a bad address or port only shows up when
            // the device tries the transfer.
            mIPAddress = iPAddress;
            mPort = port;
            mDirectory = directory;
            mUserName = userName;
            mPassword = password;
            mAnonymous = anonymous;
            mProxy = proxy;
            mPassive = passive;
        }

        /// <summary>
        /// update scan settings. use this before calling StartService()
        /// </summary>
        public void UpdateScanSetting(string fileType, string colorType, string resolutionType)
        {
            // Enum.Parse matches names case-sensitively and throws on an unknown or null name; the
            // fields are set in order, so if the color name fails, the file type has already
            // changed.
            mScanFileType = (ScanFileType)Enum.Parse(typeof(ScanFileType), fileType);
            mScanColorType = (ScanColorType)Enum.Parse(typeof(ScanColorType), colorType);
            mResolutionType = (ScanResolutionType)Enum.Parse(typeof(ScanResolutionType), resolutionType);
        }

        /// <summary>
        /// start the Type-D service
        /// </summary>
        /// <returns>returns false if start fails (SSL cert file not exist, port is being used by other processes)</returns>
        public bool StartService(bool sslEnabled, int openApiPort)
        {
            // A fresh manager is built on every call and the earlier one is dropped, so
            // StopService affects only the latest one.
            mSetupCommonManager = new SetupManager(ApplicationType.NativeScanType, "4.0");

            // Must run before the certificate check, because this call creates the server and sets
            // the certificate path that the check reads.
            CreateScanTypeDServiceManager();

            // check certificate with SSL
            if (sslEnabled && !File.Exists(mScanTypeDServer.CertificateFilePath))
            {
                Log.Error("Application server certificate file not found.");
                return false;
            }

            // Both must be set before the server starts, since StartService below opens the
            // listener with them.
            mScanTypeDServer.Ssl = sslEnabled;
            mScanTypeDServer.Port = openApiPort;
            try
            {
                // The common event listener starts only after the server has started; if the
                // server throws, the listener is never started.
                mScanTypeDServer.StartService();
                mSetupCommonManager.StartListeningCommonEvent();
            }
            catch (Exception ex)
            {
                // On failure the new server object stays in place but is not started, so
                // IsServiceStarted reports false.
                Log.ErrorFormat("Failed to start Native Type-D service. Error: {0}", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// stop Type-D service
        /// </summary>
        public void StopService()
        {
            // the power listener that StartService opened is closed with the service
            if (IsServiceStarted())
            {
                // Checked first because StopListeningCommonEvent is only valid once a start has
                // set the manager up and succeeded.
                mSetupCommonManager.StopListeningCommonEvent();
            }
            // The null-conditional call does nothing when StartService has never built a server.
            mScanTypeDServer?.StopService();
        }

        /// <summary>
        /// return whether the Type-D service is started
        /// </summary>
        public bool IsServiceStarted()
        {
            // False before the first StartService and after a failed start, as well as after
            // StopService.
            return mScanTypeDServer != null && mScanTypeDServer.IsStarted;
        }

        #region  Private Method

        private void CreateScanTypeDServiceManager()
        {
            // Create an instance of ScanServer.
            mScanTypeDServer = new ScanServer();

            // The SDK's own log goes to a fixed subfolder of the application base directory,
            // separate from the log4net log.
            SDKServicePointManager.Log.OutputDirectory = AppDomain.CurrentDomain.BaseDirectory + @"Log\NativeTypeD";
            // The setting must name an SDKLogLevel member exactly, or Enum.Parse throws and
            // StartService fails before the certificate check.
            SDKServicePointManager.Log.LogLevel =
                (SDKLogLevel)Enum.Parse(typeof(SDKLogLevel), Settings.Default.SDKLogLevel);
            // The certificate file is expected next to the application; StartService checks that
            // it exists only when SSL is on.
            mScanTypeDServer.CertificateFilePath = AppDomain.CurrentDomain.BaseDirectory + "syoumei.p12";
            mScanTypeDServer.SslProtocolType = SslProtocolType.All;

            // Handlers are added to each newly built server, so every start wires all of them once
            // to its own server.
            mScanTypeDServer.SessionBegin += OnSessionBegin;
            mScanTypeDServer.ApplicationAuthenticate += OnApplicationAuthenticate;
            mScanTypeDServer.InitialPanelScreenRequest += OnInitialPanelScreenRequest;
            mScanTypeDServer.PanelScreenRequest += OnPanelScreenRequest;
            mScanTypeDServer.ImageTransferSettingRequest += OnImageTransferSettingRequest;
            mScanTypeDServer.SessionEnd += OnSessionEnd;
            mScanTypeDServer.JobStatusNotify += OnJobStatusNotify;
            mScanTypeDServer.CustomSettingValidate += OnCustomSettingValidate;
            mScanTypeDServer.InputControlValidate += OnInputControlValidate;
            mScanTypeDServer.JobTicketScreenItemsRequest += OnJobTicketScreenItemsRequest;
            mScanTypeDServer.AuthenticationScreenItemsRequest += OnAuthenticationScreenItemsRequest;
            mScanTypeDServer.CustomSettingScreenItemsRequest += OnCustomSettingScreenItemsRequest;
            mScanTypeDServer.PanelDialogRequest += OnPanelDialogRequest;
            mScanTypeDServer.SelectionListItemsRequest += OnSelectionListItemsRequest;
            mScanTypeDServer.PanelScreenValidate += OnPanelScreenValidate;
            mScanTypeDServer.MessageScreenItemsRequest += OnMessageScreenItemsRequest;
            mScanTypeDServer.ApplicationAuthenticateWithScreen += OnApplicationAuthenticateWithScreen;
            mScanTypeDServer.PanelDialogItemsRequest += OnPanelDialogItemsRequest;
            mScanTypeDServer.SearchSelectionListItemsRequest += OnSearchScreenItemsRequest;

        }

       
        /// <summary>
        /// Processing corresponding to the SessionBegin requests the device from.
        /// </summary>
        private void OnSessionBegin(object sender, SessionBeginEventArgs e)
        {
            Log.InfoFormat("SessionBegin from {0}", e.IPAddress);
            // Every session the device opens is accepted; there is no check on the caller address.
            e.Response.Result = true;
            Log.InfoFormat("Application No : {0}", e.Request.ApplicationNo);

            // Overwrites the shared number, so with two devices in sessions at once it reflects
            // only the later one. The indexer below adds the node, or replaces it if the session
            // ID is already there, before the scan defaults are reset from application settings.
            mMfpApplicationNo = e.Request.ApplicationNo;
            mMfpNodes[e.Request.SessionID] = e.Request.MfpNode;

            // Reset the settings
            UpdateScanSetting(Settings.Default.FileType, Settings.Default.ColorType, Settings.Default.ResolutionType);
        }

        private void OnApplicationAuthenticate(object sender, ApplicationAuthenticateEventArgs e)
        {
            Log.Info("ApplicationAuthenticate from " + e.IPAddress);

            bool authenticated = true;
            // The match is exact and case-sensitive, unlike GetMFPUser; this user always passes
            // without calling the authentication API and gets the fixed user ID below.
            if (e.Request.UserName == "Public")
            {
                e.Response.UserName = "Public";
                e.Response.UserID = "30000";
            }
            else
            {
                // For other users the login ID is echoed back as the user ID, whatever the API
                // returns.
                e.Response.UserID = e.Request.LoginID;
                e.Response.UserName = e.Request.UserName;
                // The FXC server answers a user id, or 0, 1 or 2 when it refuses (as Login reads it).
                long userId = new FxApi.wfApi().AuthenticateUser(e.Request.UserName, e.Request.Password);
                // A returned 0, 1 or 2 means refused and anything else means accepted; for
                // example, a return of 2 sets Result false and adds the failure message, while 57
                // sets it true.
                authenticated = userId != 0 && userId != 1 && userId != 2;
            }

            e.Response.Result = authenticated;
            if (e.Response.Result)
            {
                Log.Info("Authenticate Success.");
            }
            else
            {
                // The message is set only on refusal, so on success the response keeps whatever
                // ErrorMessage the SDK supplied.
                e.Response.ErrorMessage = "Authentication Failed.";
                Log.Info(e.Response.ErrorMessage);
            }
        }
        /// <summary>
        /// Only logs; the response is left as the SDK built it.
        /// </summary>
        private void OnApplicationAuthenticateWithScreen(object sender, ApplicationAuthenticateWithScreenEventArgs e)
        {
            Log.Info("UserAuthenticate using CustomScreen from " + e.IPAddress);
        }

        /// <summary>
        /// Processing corresponding to the InitialPanelScreenRequest requests the device from.
        /// </summary>
        public void OnInitialPanelScreenRequest(object sender, InitialPanelScreenRequestEventArgs e)
        {
            Log.InfoFormat("InitialPanelScreenRequest from {0}", e.IPAddress);

            // A screen is built only before authentication; after authentication the response
            // keeps the PanelScreen the SDK already supplied, and the log line below reads its ID.
            if (!e.Request.IsAfterAuthentication)
            {
                // The greeting uses GetMFPUser, so for the shared user it shows the device node of
                // this session instead.
                JobTicketScreen internalJobtScreen =
                    new JobTicketScreen("JobTicketScr001", "Welcome , " + GetMFPUser(e.Request.UserName, e.Request.SessionID), true);
                internalJobtScreen.LinkButton.ID = "MessageScreen";
                internalJobtScreen.LinkButton.Name = "Help";
                // The Help button opens the screen ID that OnMessageScreenItemsRequest fills with
                // support text.
                internalJobtScreen.LinkButton.NextScreenID = "MessageScreen";
                internalJobtScreen.ButtonSize = ButtonSize.Size96x96;
                internalJobtScreen.Message = "Select WelsaRix to begin...";
                e.Response.PanelScreen = internalJobtScreen;
            }

            e.Response.Result = true;

            Log.InfoFormat("Response Screen ID : {0}", e.Response.PanelScreen.ID);
        }

        /// <summary>
        /// Processing corresponding to the PanelScreenRequest requests the device from.
        /// </summary>
        private void OnPanelScreenRequest(object sender, PanelScreenRequestEventArgs e)
        {
            Log.Info("PanelScreenRequest from " + e.IPAddress);
            Log.Info("ScreenID: " + e.Request.EventSource.ScreenID);

            // Routes on the screen the device event came from; for an unknown screen or control
            // the response stays as supplied, and Result is still set true below.
            switch (e.Request.EventSource.ScreenID)
            {
                case "CategoryScreen":
                    switch (e.Request.EventSource.ControlID)
                    {
                        // Only this control on the category screen leads on; it returns the same
                        // job ticket screen ID that OnJobTicketScreenItemsRequest fills.
                        case "Category001":
                            JobTicketScreen internalJobtScreen001 = new JobTicketScreen("JobTicketScr001", "Select the category to perform",
                                true);
                            internalJobtScreen001.LinkButton.ID = "MessageScreen";
                            internalJobtScreen001.LinkButton.Name = "Help";
                            internalJobtScreen001.LinkButton.NextScreenID = "MessageScreen";
                            internalJobtScreen001.ButtonSize = ButtonSize.Size96x96;
                            // Next Screen is specified.
                            e.Response.PanelScreen = internalJobtScreen001;
                            break;
                    }

                    break;
                case "JobTicketScr001":
                    switch (e.Request.EventSource.ControlID)
                    {
                        // This control ID is the tile created in OnJobTicketScreenItemsRequest, so
                        // pressing the tile leads to the fax details screen that
                        // OnCustomSettingScreenItemsRequest fills.
                        case "JobScanTypeD":
                            // Next screen Generate a CustomScreen.
                            var customSettingScreen = new CustomSettingScreen("CustScr001", "Please Enter Fax Details", false);

                            // Turning validation off lets the move to the custom screen happen
                            // without a validation request from the device.
                            e.Response.Validate = false;
                            // Next Screen is specified.
                            e.Response.PanelScreen = customSettingScreen;
                            break;
                        // These branches change the screen object that the SDK already put in the
                        // response, and do not build a new one.
                        case "MessageScreen":
                            e.Response.PanelScreen.Message = "WelsaRix Support";
                            break;

                    }

                    break;
                // The ID is written back with the same name that was used for routing.
                case "OptionalScreen":
                    e.Response.PanelScreen.ID = "OptionalScreen";
                    e.Response.PanelScreen.Message = "Optional Message Screen";
                    break;
                // Like OptionalScreen, only the ID and message of the existing screen are changed.
                case "EndScreen":
                    e.Response.PanelScreen.ID = "EndScreen";
                    e.Response.PanelScreen.Message = "End Message Screen";
                    break;
            }

            // Set after the switch, so every screen ID gets a successful answer, even one with no
            // case.
            e.Response.Result = true;

            Log.Info(" Response Screen ID : " + e.Response.PanelScreen.ID);
        }

        /// <summary>
        /// Processing corresponding to the ImageTransferSettingRequest requests the device from. 
        /// </summary>
        private void OnImageTransferSettingRequest(object sender, ImageTransferSettingRequestEventArgs e)
        {
            Log.Info("ImageTransferSetting request from " + e.IPAddress);

            Log.InfoFormat("FTP IP address: {0}", mIPAddress);
            Log.InfoFormat("FTP Port: {0}", mPort);
            Log.InfoFormat("FTP directory: {0}", mDirectory);
            Log.InfoFormat("FTP Auth: {0}-{1}", mUserName, "********");

            e.Response.Result = true;

            // Do not use the inherited device settings, Acceptance a new setting to the mfp.
            var filesetting = new FtpImageTransferSetting();
            // Built from the stored fields, so UpdateFtpServerSetting must have run first or the
            // device receives empty values and port zero.
            filesetting.Address = mIPAddress;
            filesetting.PortNo = mPort;
            filesetting.Directory = mDirectory;
            // Anonymous mode sends a fixed user name and an empty password, whatever
            // UpdateFtpServerSetting stored.
            if (mAnonymous)
            {
                filesetting.AllowAnonymous = true;
                filesetting.UserName = "Anonymous";
                filesetting.UserPassword = string.Empty;
            }
            else
            {
                filesetting.AllowAnonymous = false;
                filesetting.UserName = mUserName;
                filesetting.UserPassword = mPassword;
            }
            filesetting.UseProxy = mProxy;
            filesetting.UsePassive = mPassive;
            // FTPS is turned off, so the transfer runs over plain FTP.
            filesetting.Encryption.Enable = false; /// Specify whether to use FTPS.

            // Information transmission to MFP
            e.Response.ImageTransferSetting = filesetting;

            Log.Info(" ImageTransferSetting sent successfully to " + e.IPAddress);
        }

        /// <summary>
        /// Processing corresponding to the SessionEnd requests the device from.
        /// </summary>
        private void OnSessionEnd(object sender, SessionEndEventArgs e)
        {
            Log.Info(" SessionEnd from " + e.IPAddress);
            Log.Info("  Session ID:" + e.Report.SessionID);
            // TryRemove ignores a session ID that is not in the map, so a repeated or unknown end
            // does no harm.
            mMfpNodes.TryRemove(e.Report.SessionID, out _);
        }

        /// <summary>
        /// Processing corresponding to the JobStatusNotify requests the device from.
        /// </summary>
        private void OnJobStatusNotify(object sender, JobStatusNotifyEventArgs e)
        {
            // Job status is only logged; nothing in this service reacts to it.
            Log.Info("JobStatus from " + e.IPAddress);
            Log.Info("  JobID  :" + e.Report.JobID);
            Log.Info("  Status  :" + e.Report.Status);
        }       
        
        /// <summary>
        /// Processing corresponding to the JobTicketScreenItemsRequest requests the device from.
        /// Specific contents of the JobTicket screen is to generate.
        ///
        /// Note : Current device settings screen / setting value is available in this event. 
        /// </summary>
        private void OnJobTicketScreenItemsRequest(object sender, JobTicketScreenItemsRequestEventArgs e)
        {
            Log.Info("JobTicketScreenItemsRequest from " + e.IPAddress);

            // Only the job ticket screen gets a tile; for any other screen the list stays empty,
            // but Result is still true.
            switch (e.Request.ScreenID)
            {
                case "JobTicketScr001":

                    // Tiles to create
                    var jobTicket = new JobTicket("JobScanTypeD", "WelsaRix");
                    // The button links to CustScr001, the fax details screen that
                    // OnCustomSettingScreenItemsRequest fills.
                    jobTicket.CustomSetting = new CustomSettingButton("CustBtn01", "CustBtn01");
                    jobTicket.IconNo = 12;

                    jobTicket.CustomSetting.Enabled = true;
                    jobTicket.CustomSetting.NextScreenID = "CustScr001";
                    jobTicket.CustomSetting.LinkCustomSettingScreen = true;
                    jobTicket.ScanSetting.Enabled = true;
                    // Each scan option shows the default read at session start and cannot be
                    // edited on the device, so every scan uses the configured file type, color and
                    // resolution.
                    jobTicket.ScanSetting.Color.Default = mScanColorType;
                    jobTicket.ScanSetting.Color.AllowEdit = false;
                    jobTicket.ScanSetting.FileType.Default = mScanFileType;
                    jobTicket.ScanSetting.FileType.AllowEdit = false;
                    jobTicket.ScanSetting.Resolution.Default = mResolutionType;
                    jobTicket.ScanSetting.Resolution.AllowEdit = false;

                    e.Response.JobTicketObjects.Add(jobTicket);
                    // Must match the single tile added to the list just above.
                    e.Response.TotalLength = 1;

                    break;
            }

            e.Response.Result = true;

            Log.Info(" Response JobTicket Control Data");
        }


        /// <summary>
        /// SelectionListItemRequest flow for searching Custom Fax Recipient
        /// Refer to SearchSelectionListItemsRequestEventHandler
        /// </summary>
        private void OnSearchScreenItemsRequest(object sender, SearchSelectionListItemsRequestEventArgs e){
            // The device calls this when the address book button of a search control is pressed.
            Log.InfoFormat("SelectionListItemsRequest from IP:{0}|Mfpnode:{1}|SessionID:{2}|Username:{3}", e.IPAddress, e.Request.MfpNode, e.Request.SessionID , e.Request.UserName);

            List<FxRecipient> objRecipList = new List<FxRecipient>();
            // Only the fax number control gets results; any other control gets an empty list with
            // Result true.
            if (e.Request.EventSource.ControlID.Equals("FaxNumber"))
            {
                // The shared user is replaced by the session's device node before the search, so
                // contacts are looked up under that name; errors from the search leave this
                // handler as exceptions.
                objRecipList =  LoadWelsaRixAB(GetMFPUser(e.Request.UserName, e.Request.SessionID), e.Request.Keyword);

                int finalCounter = 0;
                for (int counter = 0; counter < objRecipList.Count; counter++)
                {
                    // Each row shows as name plus fax in brackets: a first row named Ann with fax
                    // 5551234 becomes "Ann[5551234]" with ID "RecData0".
                    string concatString = objRecipList[counter].RecipientName + "[" + objRecipList[counter].RecipientFax + "]";
                    var sel = new Selection("RecData" + counter, concatString);
                    e.Response.Selections.Add(sel);
                    finalCounter++;
                }
                // The final counter always equals the number of rows added, so capacity, limit and
                // total length all equal the result count.
                e.Response.Selections.Capacity = finalCounter;
                e.Response.Selections.Limit = finalCounter;
                e.Response.TotalLength = finalCounter;
            }
                        
            e.Response.Result = true;
            
            Log.Info(" SelectionItem Data " + e.IPAddress);
        }

        private List<FxRecipient> LoadWelsaRixAB(string username, string searchString)
        {
            // Finds contacts in the user's domain, leaving out self contacts and empty addresses
            // and keeping address types 2 and 9. A contact is seen if its visibility is 2 or 3, or
            // if it is 1 and owned by the user. The search text may appear anywhere in the display
            // name or the address, and rows are sorted by display name.
            string query = @"SELECT xDisplayName, xCompName, xDisplayAddress, xAddressTypeID, xAddressID, C.xContactID AS xContactID
                                    FROM dbo.fxtb_Contacts C
                                    LEFT JOIN fxtb_Contact_Addresses CA on C.xContactID = CA.xContactID
                                    where xIsSelfContact <> 1
                                    AND xDomainID = dbo.fxfn_DomainID_get(dbo.fxfn_User_UserID_get(@userName))
                                    AND xDisplayAddress IS NOT NULL
                                    AND xAddressTypeID IN (2,9)
                                    AND (xVisibilityID IN (2,3) OR (xVisibilityID = 1 AND xUserID = dbo.fxfn_User_UserID_get(@userName)))
                                    AND (xDisplayName like '%' + @searchString + '%' OR xDisplayAddress like '%' + @searchString + '%')
                                    ORDER BY xDisplayName";
            List<FxRecipient> faxRecipients = new List<FxRecipient>();
            // A new connection per call, built from the field's connection string, so concurrent
            // searches do not share one connection.
            SqlConnection thisConnection = new SqlConnection(sqlConnection.ConnectionString);

            SqlCommand command = new SqlCommand(query, thisConnection);
            // A null user name is sent as an empty string; the search text below must not be null,
            // since Trim is called on it.
            command.Parameters.AddWithValue("@userName", username ?? string.Empty);
            // The text is trimmed and passed as a parameter, so wildcards around it come from the
            // query and not from the input.
            command.Parameters.AddWithValue("@searchString", searchString.Trim());

            try
            {
                thisConnection.Open();
                IDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    bool raw = false;
                    // Address type 9 marks a recipient as raw; type 2, the other type the query
                    // allows, leaves IsRaw false.
                    if (reader.GetValue(3).ToString().Equals("9"))
                    {
                        raw = true;
                    }

                    FxRecipient recipient = new FxRecipient();
                    // Column indexes follow the SELECT order: 0 name, 1 company, 2 address used as
                    // the fax, 3 type, 4 address ID; the contact ID in column 5 is not read.
                    recipient.RecipientName = reader.GetValue(0).ToString();
                    recipient.RecipientCompany = reader.GetValue(1).ToString();
                    recipient.RecipientFax = reader.GetValue(2).ToString();
                    recipient.IsRaw = raw;
                    recipient.AddressID = reader.GetValue(4).ToString();
                    faxRecipients.Add(recipient);
                }
                reader.Close();
                thisConnection.Close();
            }
            catch (Exception ex)
            {
                // The error is logged and thrown again, so the caller's handler receives it.
                Log.ErrorFormat("Retrieve address book: {0}", ex.Message);
                throw ex;
            }
            finally
            {
                // Runs on both paths, so the connection is closed after a success or a failure.
                thisConnection.Close();
            }
            return faxRecipients;
        }

        /// <summary>
        /// Processing corresponding to the CustomSettingScreenItemsRequest requests the device from.
        /// Specific contents of the Custom screen is to generate.
        /// </summary>
        private void OnCustomSettingScreenItemsRequest(object sender, CustomSettingScreenItemsRequestEventArgs e)
        {
            Log.InfoFormat("CustomSettingScreenItemRequest from IP:{0}|Mfpnode:{1}|Screenid:{2}|ScreenType:{3}|SessionID:{4}|UN:{5}",
                    e.IPAddress, e.Request.MfpNode, e.Request.ScreenID, e.Request.ScreenType, e.Request.SessionID, e.Request.UserName);

            switch (e.Request.ScreenID)
            {
                case "CustScr001":
                    // The control ID "FaxNumber" must match the check in
                    // OnSearchScreenItemsRequest, or the address book button returns no entries.
                    SearchStringControl faxNumberControl = new SearchStringControl("FaxNumber", "Fax Number *", "Enter Fax Number *");
                    faxNumberControl.KeyBoardType = KeyBoardType.DefaultKeyboardOfDevice;
                    faxNumberControl.UpdateScreenAfterInput = false;
                    faxNumberControl.ListButton.Name = "Address Book";
                    // Input must be 1 to 60 characters long.
                    faxNumberControl.MinLength = 1;
                    faxNumberControl.MaxLength = 60;

                    StringControl recipientNameControl = new StringControl("RecpName", "Recipient Name", "Enter Recipient Name");
                    StringControl userNameControl = new StringControl("UserName", "User Name", "");
                    // Shows the same name GetMFPUser gives the search, so for the shared user the
                    // box shows the device node.
                    userNameControl.Text = GetMFPUser(e.Request.UserName, e.Request.SessionID);
                    // Read-only, so the user can see who the fax is sent as but cannot change it.
                    userNameControl.EditType = EditType.NotAllowedToEdit;
                    faxNumberControl.KeyBoardType = KeyBoardType.DefaultKeyboardOfDevice;
                    recipientNameControl.KeyBoardType = KeyBoardType.DefaultKeyboardOfDevice;
                    recipientNameControl.AsteriskDisplayType = AsteriskDisplayType.Mandatory;
                    e.Response.InputControls.Add(faxNumberControl);
                    e.Response.InputControls.Add(recipientNameControl);
                    e.Response.InputControls.Add(userNameControl);

                    break;
            }
            e.Response.Result = true;

            Log.Info(" Response CustomSettingScreenDataRequest");
        }

        /// <summary>
        /// Processing corresponding to the AuthenticationScreenItemsRequest requests the device from.
        /// </summary>
        private void OnAuthenticationScreenItemsRequest(object sender, AuthenticationScreenItemsRequestEventArgs e)
        {
            Log.Info("AuthenticationScreenItemsRequest from " + e.IPAddress);

            e.Response.Result = true;

            Log.Info(" Response Custom Authentication Control Data");
        }

        /// <summary>
        /// Processing corresponding to the PanelDialogRequest requests the device from.
        /// Specific contents of the PanelDialog screen is to generate.
        /// </summary>
        private void OnPanelDialogRequest(object sender, PanelDialogRequestEventArgs e)
        {
            // Presence confirm processing that screen CustomScreen in advance MFP(perform it when you want to confirm an existing screen)
            if (e.Request.PanelDialogID == "EndScreen")
            {
                // if popup ended
                Log.Info("EndDialogRequest from " + e.IPAddress);

                // Fills the dialog the SDK put in the response; the message text is set here and
                // not built from any request data.
                e.Response.PanelDialog.ID = "EndScreen";
                e.Response.PanelDialog.Message = "End screen to be displayed";


                e.Response.Result = true;

                Log.Info(" EndlDialogRequest Data " + e.IPAddress);
            }
            // if popup is started
            else
            {
                Log.Info("PanelDialogRequest from " + e.IPAddress);
                // Any dialog ID other than "EndScreen" gets this optional dialog.
                e.Response.PanelDialog.ID = "OptionalScreen";
                e.Response.PanelDialog.Message = "Optional screen to be displayed";

                e.Response.Result = true;

                Log.Info(" PanelDialogRequest Data " + e.IPAddress);
            }
        }

        /// <summary>
        /// Processing corresponding to the InputControlValidate requests the device from. It is called when you hit the OK button in ControlSetting screen.
        /// </summary>
        private void OnInputControlValidate(object sender, InputControlValidateEventArgs e)
        {
            Log.Info("InputControlValidate from " + e.IPAddress);
            Log.Info(e.Request.ScreenType.ToString());
            Log.Info(e.Request.ScreenID);
            // next Screen set
            e.Response.DisplayControlID = e.Request.ScreenID;
            e.Response.ReturnInputScreenAfterInvalidError = true;
            
            e.Response.Result = true;

            Log.Info(" CustomScreen Validate Data " + e.IPAddress);
        }

        /// <summary>
        /// Processing corresponding to the CustomSettingValidate requests the device from.
        /// Validate on the Custom Settings screen (validation check screen).
        /// It is called when the user clicked OK button.
        /// </summary>
        private void OnCustomSettingValidate(object sender, CustomSettingValidateEventArgs e)
        {
            Log.Info("CustomSettingValidate from " + e.IPAddress);
            // Every custom setting input is accepted; no field is checked here.
            e.Response.Result = true;
            Log.Info(" CustomSettingValidate Data " + e.IPAddress);
        }

        /// <summary>
        /// Processing corresponding to the SelectionListItemsRequest requests the device from.
        /// </summary>
        private void OnSelectionListItemsRequest(object sender, SelectionListItemsRequestEventArgs e)
        {
            Log.Info("SelectionListItemsRequest from " + e.IPAddress);
            // This plain selection list request returns no entries; address book entries come from
            // the search request handler.
            e.Response.Result = true;
            Log.Info(" SelectionItem Data " + e.IPAddress);
        }

        /// <summary>
        /// Processing corresponding to the PanelScreenValidate requests the device from.
        /// Validate the Dynamic screen (validation check screen).
        /// Typically, it works behind return or OK key of user input screen, to think the screen validation
        /// and advance, to check at next screen.
        /// </summary>
        private void OnPanelScreenValidate(object sender, PanelScreenValidateEventArgs e)
        {
            // Only logs and leaves the response unchanged.
            Log.Info("PanelScreenValidate from " + e.IPAddress);

            Log.Info(" ScreenValidate Data " + e.IPAddress);
        }

        /// <summary>
        /// Processing corresponding to the MessageScreenItemsRequest requests the device from. 
        /// </summary>
        private void OnMessageScreenItemsRequest(object sender, MessageScreenItemsRequestEventArgs e)
        {
            Log.Info("SelectionItem Request from " + e.IPAddress);

            // Text shown on the help screen that the Help link buttons open.
            e.Response.Text = "\nRefer to WelsaRix Konica Minolta Connector User Guide \nor email support at support@vendor.example";
            e.Response.Result = true;

            Log.Info(" SelectionItem Data " + e.IPAddress);
        }

        /// <summary>
        /// Processing corresponding to the DialogItemsRequest requests the device from.
        /// </summary>
        private void OnPanelDialogItemsRequest(object sender, PanelDialogItemsRequestEventArgs e)
        {
            Log.Info("DialogContentsRequest Event from " + e.IPAddress);

            // The dialog gets a single OK button whose ID and label are both "OK".
            var btn = new PanelDialogButton("OK", "OK");
            e.Response.Text = "Notification :  \n\n Your fax is currently being processed.";
            e.Response.Buttons.Add(btn);

            e.Response.Result = true;

            Log.Info(" DialogContents sent from " + e.IPAddress);
        }

        /// <summary>
        /// Gets the MFP user name.
        /// If the username passed is Public, it will return the node of the session's MFP
        /// </summary>
        /// <param name="strUserName">Name of the user.</param>
        /// <param name="sessionID">The session the MFP began.</param>
        /// <returns></returns>
        private string GetMFPUser(string strUserName, string sessionID)
        {
            // The comparison ignores case, so "PUBLIC" also maps to the node. If the session has
            // no stored node, TryGetValue sets the out value to null and null is returned. The
            // name passed in must not be null, because ToLower is called on it.
            if (strUserName.ToLower() == "public")
                mMfpNodes.TryGetValue(sessionID, out strUserName);

            return strUserName;
        }

        #endregion
    }
}
