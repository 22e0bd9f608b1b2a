/*
 * Wraps the scan SDK's ScanBrowserServer in one shared instance that listens for devices, answers
 * their session, job-start and image-transfer events, and sends start-job, start-key and
 * close-application requests back to them. Settings reach the instance through
 * UpdateFTPServerSetting and UpdateScanSetting. The FTP target and scan options they store are
 * copied into each outgoing request and transfer reply, so they need to be set before StartService
 * lets devices connect. The application number captured at SessionBegin and the duplex flag set by
 * ScanStartJob are shared fields that later calls read, whichever device caused them. GenerateXml
 * writes a fax job file named after the job ticket that ScanStartJob returns.
 */
namespace WelsaRix.OpenApi.Web.AppCode
{
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.IO;
	using System.Security.Cryptography;
	using System.Web.UI;

	using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
	using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade;
	using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.AppRequests;
	using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
	using log4net;
	using WelsaRix.OpenApi.CommonLib;

	/// <summary>
	/// Callers can only reach this class through the static Instance, because the constructor is
	/// private.
	/// </summary>
	public class ScanBrowserService
	{
		protected static readonly ILog Log = LogManager.GetLogger(typeof(ScanBrowserService));

		/// <summary>
		/// Built by the type initializer, so the server setup in CreateScanBrowserServiceManager
		/// runs once, on first use of the class. If the SDKLogLevel setting is not an SDKLogLevel
		/// name, Enum.Parse throws there, and the first access to Instance fails with a
		/// TypeInitializationException.
		/// </summary>
		private static readonly ScanBrowserService mInstance = new ScanBrowserService();

		private ScanBrowserServer mScanServer;

		/// <summary>
		/// Zero until the first session begins. It is written by OnSessionBegin, sent by
		/// ScanConfirmJob and exposed through MfpApplicationNo.
		/// </summary>
		private int mMfpApplicationNo;

		/// <summary>
		/// Sent as ApplicationID in every start-job, start-key and close request this class builds.
		/// </summary>
		private readonly string mMfpApplicationId = "FXCSTABrowser";

		/// <summary>
		/// The three scan options start at each enum's zero value and change only through
		/// UpdateScanSetting.
		/// </summary>
		private ScanFileType mScanFileType;

		private ScanColorType mScanColorType;

		private ScanResolutionType mResolutionType;

		/// <summary>
		/// Set by ScanStartJob from its isDuplex argument and read later by OnJobStartConfirm. A
		/// device-confirmed job therefore uses the duplex choice of the most recent ScanStartJob
		/// call, from any caller, and false if none has run.
		/// </summary>
		private bool duplexScan;

		/// <summary>
		/// All FTP target fields are written together by UpdateFTPServerSetting.
		/// GetFTPServerSetting takes a null mIPAddress to mean nothing has been stored yet.
		/// </summary>
		private string mIPAddress;

		private int mPort;

		private string mDirectory;

		private string mUserName;

		private string mPassword;

		private bool mAnonymous;

		private bool mProxy;

		private bool mPassive;

		/// <summary>
		/// Runs only once, for mInstance, so every caller shares the fields below.
		/// </summary>
		private ScanBrowserService()
		{
			this.CreateScanBrowserServiceManager();
		}

		public static ScanBrowserService Instance
		{
			get { return mInstance; }
		}

		/// <summary>
		/// MFP Application Number to be used for StartJobRequest.
		/// </summary>
		public int MfpApplicationNo
		{
			get { return this.mMfpApplicationNo; }
		}

		private void CreateScanBrowserServiceManager()
		{
			// mScanServer is only assigned here, when the singleton is created.
			this.mScanServer = new ScanBrowserServer();
			SDKServicePointManager.Log.OutputDirectory = AppDomain.CurrentDomain.BaseDirectory + "Log\\ScanBrowser";
			// The level name comes from application settings and must match an SDKLogLevel member
			// exactly, since this Enum.Parse overload is case-sensitive.
			SDKServicePointManager.Log.LogLevel = (SDKLogLevel)Enum.Parse(
					typeof(SDKLogLevel),
					Properties.Settings.Default.SDKLogLevel);
			// This file is looked at only when SSL is requested. StartService refuses to start
			// with SSL on if it is absent.
			this.mScanServer.CertificateFilePath = AppDomain.CurrentDomain.BaseDirectory + "bin" + Path.DirectorySeparatorChar + "syoumei.p12";
			this.mScanServer.SslProtocolType = KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.DeviceCommunicationSettingNS.SslProtocolType.Tls;
			// The handlers are attached once here. The server raises them for every connected
			// device, so they all read and write the same instance fields.
			this.mScanServer.SessionBegin += this.OnSessionBegin;
			this.mScanServer.SessionEnd += this.OnSessionEnd;
			this.mScanServer.JobStatusNotify += this.OnJobStatusNotify;
			this.mScanServer.JobStartConfirm += this.OnJobStartConfirm;
			this.mScanServer.ImageTransferSettingRequest += this.OnImageTransferSettingRequest;
		}

		/// <summary>  
		/// Starts listening on the given channel.
		/// </summary>
		/// <param name="sslEnabled">Enables or disables SSL communication.</param>
		/// <param name="openApiPort">Port number for open API module.</param>  
		public bool StartService(bool sslEnabled, int openApiPort)
		{
			if (sslEnabled && !File.Exists(this.mScanServer.CertificateFilePath))
			{
				Log.Error("Application server certificate file not found.");
				return false;
			}
			// Ssl and Port are assigned before the server starts so that it listens with them.
			// They stay assigned even if starting fails, so IsSSLEnabled and GetOpenAPIPort then
			// report the attempted values.
			this.mScanServer.Ssl = sslEnabled;
			this.mScanServer.Port = openApiPort;
			try
			{
				this.mScanServer.StartService();
				return true;
			}
			catch (Exception ex)
			{
				// Any exception from starting is logged and becomes false; callers see only the
				// boolean.
				Log.ErrorFormat("Failed to start ScanBrowser service. Error: " + ex.Message);
				return false;
			}
		}
		/// <summary>
		/// Stops listening on the channel and waits for
		/// pending event to complete.
		/// </summary>
		public void StopService()
		{
			this.mScanServer.StopService();
		}

		#region Event Handler of mScanServer

		/// <summary>
		/// Event handler for SessionBegin
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">SessionBegin event arguments.</param>
		private void OnSessionBegin(
				object sender,
				SessionBeginEventArgs e)
		{
			Log.InfoFormat("SessionBegin from {0}", e.IPAddress);
			// Every device that opens a session is accepted; no check is made.
			e.Response.Result = true;
			Log.InfoFormat("Application No : {0}", e.Request.ApplicationNo);
			// One field is shared by every device because the service is a singleton. The last
			// SessionBegin wins, and ScanConfirmJob sends whatever number it left; OnJobStartConfirm
			// reads its own session's number from the server.
			this.mMfpApplicationNo = e.Request.ApplicationNo;
		}

		/// <summary>
		/// Event handler for SessionEnd
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">SessionEnd event arguments.</param>
		private void OnSessionEnd(
				object sender,
				SessionEndEventArgs e)
		{
			Log.InfoFormat("SessionEnd from {0}", e.IPAddress);
			Log.InfoFormat("Session ID : {0}", e.Report.SessionID);
		}

		/// <summary>
		/// Event handler for Job Status Notify
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">Job Status Notify event arguments.</param>
		private void OnJobStatusNotify(
				object sender,
				JobStatusNotifyEventArgs e)
		{
			// Status reports are only logged and change no state.
			Log.InfoFormat("Job Status from {0}", e.IPAddress);
			Log.InfoFormat("Job ID  : {0}", e.Report.JobID);
			Log.InfoFormat("Status  : {0}", e.Report.Status);
		}
		/// <summary>
		///  Event handler for Image Transfer Setting Request
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event arguments.</param>
		private void OnImageTransferSettingRequest(
				object sender,
				ImageTransferSettingRequestEventArgs e)
		{
			Log.InfoFormat(
					"ImageTransferSetting request from {0}",
					e.IPAddress);
			e.Response.Result = true;
			FtpImageTransferSetting settings
				= new FtpImageTransferSetting();
			// These are whatever UpdateFTPServerSetting last stored. Before any such call, Address
			// and Directory are null and PortNo is 0.
			settings.Address = this.mIPAddress;
			settings.PortNo = this.mPort;
			settings.Directory = this.mDirectory;
			// In anonymous mode the stored user name and password are not sent; the fixed name
			// Anonymous and an empty password go out instead. The two start-job paths below do
			// differently: they send the stored credentials as they are, with AllowAnonymous
			// carrying the mode.
			if (this.mAnonymous)
			{
				settings.AllowAnonymous = true;
				settings.UserName = "Anonymous";
				settings.UserPassword = string.Empty;
			}
			else
			{
				settings.AllowAnonymous = false;
				settings.UserName = this.mUserName;
				settings.UserPassword = this.mPassword;
			}
			settings.UseProxy = this.mProxy;
			settings.UsePassive = this.mPassive;
			// Transfer encryption is turned off here. The key and IV strings below are still
			// placed in the setting.
			settings.Encryption.Enable = false;
			settings.Encryption.Key =
					"ABCDEF0123456789ABCDEF0123456789"
					+ "ABCDEF0123456789ABCDEF0123456780";
			settings.Encryption.Iv = "ABCDEF0123456789ABCDEF0123456780";
			e.Response.ImageTransferSetting = settings;

			Log.InfoFormat(
					" ImageTransferSetting sent successfully to {0}",
					e.IPAddress);
		}

		/// <summary>
		/// Event handler for JobStartConfirm event
		/// </summary>
		/// <param name="sender">Event Sender</param>
		/// <param name="e">JobStartConfirm event arguments</param>
		private void OnJobStartConfirm(
				object sender,
				JobStartConfirmEventArgs e)
		{
			Log.InfoFormat("Confirm Start Job Request from {0}", e.IPAddress);
			// The confirmation is accepted up front. It is set back to false only if building or
			// sending the start-job request throws.
			e.Response.Result = true;
			try
			{
				#region Start Job Request

				StartJobRequest request = new StartJobRequest();
				request.ApplicationID = this.mMfpApplicationId;
				// Unlike ScanConfirmJob, this looks up the application number for this event's own
				// session instead of reading the shared field.
				request.ApplicationNo = this.mScanServer.GetApplicationSettingInfo(e.Request.SessionID).No;
				request.SessionID = e.Request.SessionID;
				request.DisplayPreview = false;
				Log.DebugFormat("Scan prop: C:{0}|R:{1}|T:{2}|S:{3}",
					this.mScanColorType,
					this.mResolutionType,
					this.mScanFileType,
					this.mScanServer);
				request.ScanSetting.Color.Value = this.mScanColorType;
				request.ScanSetting.Resolution.Value = this.mResolutionType;
				request.ScanSetting.FileType.Value = this.mScanFileType;
				request.ScanSetting.FileType.PdfEncryption = false;
				request.ScanSetting.FileType.OutlinePdf.Value = false;
				request.ScanSetting.FileType.SearchablePDF.Value = false;
				request.ScanSetting.FileType.PdfViewMode.Value = false;
				if (duplexScan)
				{
					request.ScanSetting.Duplex.Value = ScanDuplexType.TwoSided;
				}
				else
				{
					request.ScanSetting.Duplex.Value = ScanDuplexType.OneSided;
				}
				request.ScanSetting.BackgroundRemoval.Value
					= ScanBackgroundRemovalType.On;
				request.ScanSetting.BindingPosition.Value
					= ScanBindingPositionType.LeftEdge;
				request.ScanSetting.OriginalDirection.Value
					= ScanOriginalDirectionType.Portrait;
				request.ScanSetting.OriginalType.Value
					= ScanOriginalType.Photo;
				request.ScanSetting.ScanSize.Value
					= ScanSizeType.LetterSInch110;

				// Keeps the last ten digits of the current tick count. Ticks 637500012345678901
				// give 2345678901, so CategoryNode becomes CN2345678901,JT2345678901 and
				// JobTicketID becomes JT2345678901. Two requests built within the same tick get
				// the same ID.
				var jobTicketID = DateTime.Now.Ticks.ToString();
				jobTicketID = jobTicketID.Substring(
					jobTicketID.Length - 10);
				string[] nodes =
				{
					"CN" + jobTicketID,
					"JT" + jobTicketID,
				};
				request.CategoryNode = nodes[0] + "," + nodes[1];
				request.JobTicketID = nodes[1];

				#endregion

				#region Image Transfer Setting

				// Built the same way as in ScanStartJob: credentials go out as stored, and
				// AllowAnonymous carries the mode.
				FtpImageTransferSetting settings =
						new FtpImageTransferSetting();
				settings.Encryption.Enable = false;
				settings.Encryption.Key =
						"ABCDEF0123456789ABCDEF0123456789"
						+ "ABCDEF0123456789ABCDEF0123456780";
				settings.Encryption.Iv = "ABCDEF0123456789ABCDEF0123456780";
				settings.Address = this.mIPAddress;
				settings.PortNo = this.mPort;
				settings.Directory = this.mDirectory;
				settings.UserName = this.mUserName;
				settings.UserPassword = this.mPassword;
				settings.AllowAnonymous = this.mAnonymous;
				settings.UseProxy = this.mProxy;
				settings.UsePassive = this.mPassive;
				request.ImageTransferSetting = settings;

				#endregion

				// Replies asynchronously through OnStartJobResponse. The success log below only
				// means the request went out, not that the job started; a failure to build or send
				// it refuses the confirmation.
				request.Send(
						e.IPAddress,
						500,
						new StartJobResponseEventHandler(
								this.OnStartJobResponse));
				Log.Info("[JobStartConfirm] - Success");
			}
			catch (Exception ex)
			{
				Log.ErrorFormat("[JobStartConfirm] - Failure : {0}", ex.Message);
				e.Response.Result = false;
			}

		}

		private void OnStartJobResponse(
				object sender,
				StartJobResponseEventArgs e)
		{

			// Success, an exception and a plain failure are only logged here. Nothing is passed
			// back to the device or to any caller.
			if (e.Result)
			{
				Log.Info("[StartJobResponse] - Success");
				return;
			}

			if (e.Exception != null)
			{
				Log.ErrorFormat("[StartJobResponse] - Failure : {0} ", e.Exception.Message);
				return;
			}
			Log.Error("[StartJobResponse] - Failure");
		}

		/// <summary>
		/// Send a notification to MFP that scanning was done.
		/// </summary>
		/// <param name="ipAddress">MFP IP Address</param>
		/// <param name="sessionID">Session ID to use for the xml file</param>
		public bool ScanJobEnd(string ipAddress, string sessionID, int appNo)
		{
			Log.InfoFormat("Application close notify from {0}", ipAddress);
			#region Send Close Browser Application Request

			// Closes the browser application on the device for the given session. The application
			// number comes from the caller rather than from mMfpApplicationNo.
			CloseBrowserApplicationRequest request
				= new CloseBrowserApplicationRequest();
			request.ClientProtocol.FunctionVersion.ApplicationType
				= ApplicationType.Browser;
			request.ApplicationNo = appNo;
			request.ApplicationID = this.mMfpApplicationId;
			request.SessionID = sessionID;
			
			#endregion

			Log.Info("Close Brower Application to MFP...");
			try
			{
				// A false return and any exception both end as false; for an exception, its
				// message is logged.
				if (request.Send(ipAddress) == true)
				{
					Log.Info("[ScanJobEnd] - Success");
					return true;
				}
				Log.Error("[ScanJobEnd] - Failure");
				return false;
			}
			catch (Exception ex)
			{
				Log.ErrorFormat("[ScanJobEnd] - Failure : {0}", ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Send job start confirmation
		/// </summary>
		/// <param name="ipAddress">MFP IP Address</param>
		/// <param name="sessionID">Session Id of the MFP service</param>
		public bool ScanConfirmJob(
				string ipAddress,
				string sessionID,
				string fileID)
		{
			Log.InfoFormat("Job start confirm from {0}", ipAddress);

			#region Change StartKey Status Request

			// Asks the device to allow a job start for this session, using the shared application
			// number from the latest SessionBegin.
			ChangeStartKeyStatusRequest request
				= new ChangeStartKeyStatusRequest();
			request.ApplicationNo = mMfpApplicationNo;
			request.ApplicationID = this.mMfpApplicationId;
			request.SessionID = sessionID;
			request.AllowStartJob = true;

			#endregion

			Log.Info("Change Start Key status...");
			try
			{
				if (request.Send(ipAddress) == true)
				{
					Log.Info("[ChangeStartKey] - Success");
					return true;
				}
				Log.Error("[ChangeStartKey] - Failure");
				return false;
			}
			catch (Exception e)
			{
				Log.ErrorFormat("[ScanConfirmJob] - Failure : {0}", e.Message);
				return false;
			}
		}

		public string ScanStartJob(
				string ipAddress,
				string sessionID,
				int applicationNo,
				string fileID,
				bool isDuplex)
		{
			Log.Info("Start job...");

			// Unlike OnJobStartConfirm, this sends synchronously and reports the outcome. It
			// returns the JT-prefixed ticket ID on success and the literal string FAILED
			// otherwise, so callers must check for FAILED before using the result as an ID.
			try
			{
				#region Start Job Request

				StartJobRequest request
					= new StartJobRequest();
				// The caller supplies the application number for this job.
				request.ApplicationNo = applicationNo;
				request.ApplicationID = this.mMfpApplicationId;
				request.SessionID = sessionID;
				request.DisplayPreview = false;

				request.ScanSetting.Color.Value = this.mScanColorType;
				request.ScanSetting.Resolution.Value = this.mResolutionType;
				request.ScanSetting.FileType.Value = this.mScanFileType;
				request.ScanSetting.FileType.PdfEncryption = false;
				request.ScanSetting.FileType.OutlinePdf.Value = false;
				// The choice is also stored in duplexScan, which OnJobStartConfirm uses for later
				// device-confirmed jobs.
				if (isDuplex)
				{
					request.ScanSetting.Duplex.Value = ScanDuplexType.TwoSided;
					this.duplexScan = true;
				}
				else
				{
					request.ScanSetting.Duplex.Value = ScanDuplexType.OneSided;
					this.duplexScan = false;
				}
				request.ScanSetting.BackgroundRemoval.Value
					= ScanBackgroundRemovalType.On;
				request.ScanSetting.BindingPosition.Value
					= ScanBindingPositionType.LeftEdge;
				request.ScanSetting.OriginalDirection.Value
					= ScanOriginalDirectionType.Portrait;
				request.ScanSetting.OriginalType.Value
					= ScanOriginalType.Photo;
				request.ScanSetting.ScanSize.Value
					= ScanSizeType.LetterSInch110;
				// Book and original-type details are set only on this path. OnJobStartConfirm
				// leaves them as a new request holds them.
				request.ScanSetting.BookOriginal.Value = false;
				request.ScanSetting.Originals.SettingDetails.ZFoldedOriginal=false;
				request.ScanSetting.Originals.SettingDetails.ThinPaperOriginal=false;
				request.ScanSetting.Originals.SettingDetails.LongOriginal=false;
				request.ScanSetting.FileType.PdfViewMode.Value = false;
				request.ScanSetting.FileType.SearchablePDF.Value = false;
				request.ScanSetting.FileType.PdfEncryption = false;

				// A custom screen setting with one input control value is attached. The
				// device-confirmed path sends no custom setting.
				request.CustomSetting.ScreenID = "CUSTOM";

				string[] values = { "1" };
				InputControlValue icv = new InputControlValue("STRCTRLID", values);
				request.CustomSetting.InputControlValues.Add(icv);
				
				var jobTicketID = DateTime.Now.Ticks.ToString();
				jobTicketID = jobTicketID.Substring(
					jobTicketID.Length - 10);
				string[] nodes =
				{
					"CN" + jobTicketID,
					"JT" + jobTicketID,
				};
				request.CategoryNode = nodes[0] + "," + nodes[1];
				request.JobTicketID = nodes[1];

				#endregion

				#region Image Transfer Setting

				FtpImageTransferSetting settings =
						new FtpImageTransferSetting();
				settings.Encryption.Enable = false;
				settings.Encryption.Key =
						"ABCDEF0123456789ABCDEF0123456789"
						+ "ABCDEF0123456789ABCDEF0123456780";
				settings.Encryption.Iv = "ABCDEF0123456789ABCDEF0123456780";
				settings.Address = this.mIPAddress;
				settings.PortNo = this.mPort;
				settings.Directory = this.mDirectory;
				settings.UserName = this.mUserName;
				settings.UserPassword = this.mPassword;
				settings.AllowAnonymous = this.mAnonymous;
				settings.UseProxy = this.mProxy;
				settings.UsePassive = this.mPassive;
				request.ImageTransferSetting = settings;	
				#endregion
				
				#region Send Start Job Request to MFP
				
				// A true result returns the ticket built above; a false result or any exception
				// gives FAILED.
				if (request.Send(ipAddress) == true)
				{
				   Log.InfoFormat("[ScanStartJob] - Success : {0}", request.JobTicketID);
				   return request.JobTicketID;
				}
				Log.Error("[ScanStartJob] - Failure");
				return "FAILED";
				#endregion
			}
			catch (Exception ex)
			{
				Log.ErrorFormat("[ScanStartJob] - Failure : {0}", ex.Message);
				return "FAILED";
			}
		}

		/// <summary>
		/// generates and send xml output
		/// </summary>
		public string GenerateXml(
		string uid,// the sender's user id
		List<FxRecipient> recipients,
		FxObject faxObject,
		AttachDoc selectedCP,
		string jobTicketID,
		string senderName,
		string senderCompany)
		{
			// Returns a status message for both outcomes of the work inside the try instead of
			// throwing. Callers can tell them apart only by the text: failures start with
			// [GenerateFaxXml] Error:.
			String retValue = string.Empty;

			//Email Objects
			string subject = string.Empty;
			string body = string.Empty;
			string billCode = string.Empty;
			string MessageSchedule = string.Empty;
			string MessageTracking = string.Empty;
			string MessageEmailNotify = string.Empty;

			// Other Objects
			int MessagePriority = 60;
			string coverpageName = string.Empty;
			string coverpageFormOption = string.Empty;
			bool NotifyOnFail = false;
			bool NotifyOnSucess = false;
			bool onhold = false;
			bool overLayFileInfoLine = false;
			bool noCoverpage = false;
			// Built before the try, so a missing FTPLocalDir app setting throws out of the method
			// instead of becoming an error message. With FTPLocalDir C:\Scans and ticket
			// JT2345678901, the file is C:\Scans\JT2345678901.xml.
			string Xmlfile = System.Configuration.ConfigurationManager.AppSettings["FTPLocalDir"].ToString() + "\\" + jobTicketID + ".xml";

			try
			{
				MessageEmailNotify = faxObject.MessageEmailNotify;
				billCode = faxObject.BillingCode;
				MessageSchedule = faxObject.MessageSchedule;
				MessageTracking = faxObject.MessageTracking;
				NotifyOnFail = faxObject.NotifyOnFail;
				NotifyOnSucess = faxObject.NotifyOnSucess;
				onhold = faxObject.IsOnHold;
				// If the subject or note is null, ToString throws here, and the catch turns that
				// into an error message.
				subject = faxObject.MessageSubject.ToString();
				body = faxObject.MessageNote.ToString();
				MessagePriority = faxObject.Priority;

				//selected coverpage
				if (selectedCP != null)
				{
					coverpageName = selectedCP.CoverPageName;
				}
				else
				{
					// Without a selected cover page, both flags are set and coverpageName stays
					// empty.
					noCoverpage = true;
					overLayFileInfoLine = true;
				}

				//generate xml for fx server
				FxFax fax = new FxFax(Properties.Settings.Default.FxDispatcherUrl);
				fax.GenerateXml(Xmlfile,
						uid,
						senderName,
						senderCompany,
						subject,
						body, //message note
						billCode,
						MessagePriority,
						MessageSchedule,
						onhold,
						NotifyOnSucess,
						NotifyOnFail,
						noCoverpage,
						overLayFileInfoLine, // overlay fileinfo line
						coverpageName,
						recipients,
						MessageTracking,
						MessageEmailNotify,
						string.Empty // the web application holds no FXC token
						);

				retValue = "Fax submitted to server for processing.";
			}
			catch (Exception e)
			{
				Log.ErrorFormat("[GenerateFaxXml] - Failure : {0}", e.Message);
				retValue = "[GenerateFaxXml] Error: " + e.Message;
			}

			return retValue;
		}
		#endregion

		/// <summary>
		/// Return whether the scan service has started or not
		/// </summary>
		public bool IsServiceStarted()
		{
			return mScanServer.IsStarted;
		}

		/// <summary>
		/// Return whether the SSL is enabled or not
		/// </summary>
		public bool IsSSLEnabled()
		{
			return mScanServer.Ssl;
		}

		/// <summary>
		/// Return OpenAPI port
		/// </summary>
		public int GetOpenAPIPort()
		{
			return mScanServer.Port;
		}

		/// <summary>
		/// Function for get application list.
		/// </summary>
		/// <returns>Application list.</returns>
		public ScanApplicationSettingInfoCollection GetApplicationList()
		{
			return this.mScanServer.ApplicationSettingInfos;
		}

		/// <summary>
		/// Update FTP Server Settings
		/// </summary>
		public void UpdateFTPServerSetting(
				string ipAddress,
				int port,
				string directory,
				string userName,
				string password,
				bool anonymous,
				bool proxy,
				bool passive)
		{
			// Only stores the values; nothing is checked. The new target applies to requests and
			// transfer replies built after this call, including those for sessions already open.
			this.mIPAddress = ipAddress;
			this.mPort = port;
			this.mDirectory = directory;
			this.mUserName = userName;
			this.mPassword = password;
			this.mAnonymous = anonymous;
			this.mProxy = proxy;
			this.mPassive = passive;
		}

		/// <summary>
		/// Update Scan Settings
		/// </summary>
		public void UpdateScanSetting(
				string fileType,
				string colorType,
				string resolutionType)
		{
			// Each name must match an enum member exactly, or Enum.Parse throws. The fields are
			// parsed in order, so an error leaves the ones already parsed changed. For example, a
			// bad colorType keeps the new file type but the old color and resolution.
			this.mScanFileType = (ScanFileType)Enum.Parse(
					typeof(ScanFileType),
					fileType);
			this.mScanColorType = (ScanColorType)Enum.Parse(
					typeof(ScanColorType),
					colorType);
			this.mResolutionType = (ScanResolutionType)Enum.Parse(
					typeof(ScanResolutionType),
					resolutionType);
		}

		public ScanApplicationSettingInfo GetAppSettingInfo(string sessionID)
		{
			// Returns whatever the server holds for this session ID, the same lookup
			// OnJobStartConfirm uses to pick its application number.
			return this.mScanServer.GetApplicationSettingInfo(sessionID);
		}

		/// <summary>
		/// Function for get scan servre settings.
		/// </summary>
		/// <param name="ipAddress">Target IP Address.</param>
		/// <param name="port">Port number of the SCAN Server</param>
		/// <param name="directory">the directory folder</param>
		/// <param name="userName">User Name</param>
		/// <param name="password">Password</param>
		/// <param name="anonymous">Enable or disable anonymous</param>
		/// <param name="proxy">Use or don't use proxy</param>
		/// <param name="passive">
		/// Use or don't use passive mode communication.
		/// </param>
		public void GetFTPServerSetting(
				out string ipAddress,
				out int port,
				out string directory,
				out string userName,
				out string password,
				out bool anonymous,
				out bool proxy,
				out bool passive)
		{
			// A null address is taken to mean no FTP setting has been stored, so fixed defaults
			// are returned: localhost, port 21, root directory, anonymous on. These defaults are
			// not written back to the fields.
			if (this.mIPAddress == null)
			{
				ipAddress = "localhost";
				port = 21;
				directory = @"/";
				userName = "user";
				password = "pass";
				anonymous = true;
				proxy = false;
				passive = false;
			}
			else
			{
				ipAddress = this.mIPAddress;
				port = this.mPort;
				directory = this.mDirectory;
				userName = this.mUserName;
				password = this.mPassword;
				anonymous = this.mAnonymous;
				proxy = this.mProxy;
				passive = this.mPassive;
			}
		}
	}

}
