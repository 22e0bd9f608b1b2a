/*
 * Wraps the device SDK for one client application so callers can find MFPs, check whether they
 * support the required versions, track their power changes and run administrative requests on
 * them. A UPnP search reports devices one at a time to OnEventSearchDevice. That handler fetches
 * each device's description and compares its advertised function versions with the setup and
 * service versions fixed at construction. The matching results are handed to SearchEndNotify when
 * the search ends. Instance methods share mDeviceDescriptionList, a per-IP cache filled during
 * search or on first use, from which every request takes the device's OpenAPI port and SSL flag.
 * Most instance methods fold failures into a StatusInfo instead of throwing, while the static
 * methods send one request configured from an AppConfig and return its raw result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary;
using KONICAMINOLTA.OpenAPISDK.SequenceAuthLibrary.Facade.AppRequests;

using DeviceDescriptionNS = KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS;
using SearchDeviceSettingNS = KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.SearchDeviceSettingNS;
using DeviceDescriptionSettingNS = KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS;
using DeviceInfoNS = KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceInfoNS;
using ApplicationInfoNS = KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS;
using ReqSetDeviceSettingNS = KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqSetDeviceSettingNS;
using CommonLibrarySettingNS = KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.CommonLibrarySettingNS;
using ResConfirmNS = KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ResConfirmNS;
using DeviceCommunicationSettingNS = KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.DeviceCommunicationSettingNS;

namespace WelsaRix.OpenApi.CommonLib
{
    /// <summary>
    /// An instance holds a fixed service type, service version and derived setup version for its
    /// whole life, since all three are readonly and set only in a constructor. Its mutable state is
    /// the lazily created search and event managers, the current search result list and the
    /// description cache.
    /// </summary>
    public class SetupManager
    {
        #region Fields
        /// <summary>
        /// Collects the devices reported during the current search. It is created on the first
        /// device that returns a description and is passed to SearchEndNotify when the search ends,
        /// then cleared. If no device answered before the first end event, it is still null at that
        /// point.
        /// </summary>
        private List<SearchMfpInfo> mSearchMfpInfoList;
        /// <summary>
        /// Created on the first StartUPnPSearch and reused afterwards. StopSearchingMFPs reads it
        /// without a null check, so Stop before any Start raises a NullReferenceException, which is
        /// rethrown to the caller.
        /// </summary>
        private SearchDeviceManager mSearchManager;
        /// <summary>
        /// Created on the first StartListeningCommonEvent and reused afterwards.
        /// StopListeningCommonEvent reads it without a null check, so it must follow a Start.
        /// </summary>
        private AdvertiseByeByeManager mAdvertiseByeByeManager;
        /// <summary>
        /// Cache of device descriptions keyed by IP address string. The search handler replaces an
        /// entry each time the device is found again. The request methods only add an entry when
        /// the IP is missing, so outside a search a cached port or SSL flag is never refreshed.
        /// </summary>
        private SortedList<string, DeviceDescriptionNS.DeviceDescription> mDeviceDescriptionList;

        /// <summary>
        /// Derived once from the service type and version. It serves two purposes: it is the setup
        /// function version a device must advertise to be marked supported, and it is the version
        /// CreateSetupManager passes when configuring communication.
        /// </summary>
        private readonly SetupFunctionVersionType mSetupVersion;
        /// <summary>
        /// Compared, as a byte, with each FunctionInfo.Type in a device description to find the
        /// entry describing this service.
        /// </summary>
        private readonly ApplicationType mServiceType;
        /// <summary>
        /// Expected in "major.minor" form, because the search handler splits it on '.' and reads
        /// both parts.
        /// </summary>
        private readonly string mServiceVersion;

        /// <summary>
        /// Invoked directly, without a null check, when a search ends. A handler must therefore be
        /// attached before the search finishes.
        /// </summary>
        public SearchEndNotifyEventHandler SearchEndNotify;                          //Notify when searching of machine is completed
        /// <summary>
        /// Raised with true when an MFP advertises itself and with false on its bye-bye. It is
        /// invoked with ?. so it may be left unset.
        /// </summary>
        public MFPPowerChangedNotifyEventHandler MfpPowerStausChangedNotify;         //Notify when MFP start up/stop
        #endregion

        #region Properties
        /// <summary>
        /// Returns the constructor's string unchanged. The single-argument constructor makes this
        /// "1.0".
        /// </summary>
        public string ServiceFunctionVersion { get { return this.mServiceVersion; } }

        /// <summary>
        /// Turns the stored enum back into the "major.minor" text it stands for.
        /// </summary>
        public string SetupFunctionVersion
        {
            get
            {
                switch (this.mSetupVersion)
                {
                    case SetupFunctionVersionType.Ver2_0: return "2.0";
                    case SetupFunctionVersionType.Ver2_1: return "2.1";
                    case SetupFunctionVersionType.Ver3_5: return "3.5";
                    case SetupFunctionVersionType.Ver3_6: return "3.6";
                    case SetupFunctionVersionType.Ver3_7: return "3.7";
                    case SetupFunctionVersionType.Ver3_8: return "3.8";
                    case SetupFunctionVersionType.Ver4_0: return "4.0";
                    case SetupFunctionVersionType.Ver4_1: return "4.1";
                    case SetupFunctionVersionType.Ver4_2: return "4.2";
                    case SetupFunctionVersionType.Ver4_5: return "4.5";
                    case SetupFunctionVersionType.Ver4_6: return "4.6";
                    case SetupFunctionVersionType.Ver4_7: return "4.7";
                    case SetupFunctionVersionType.Ver4_8: return "4.8";
                    case SetupFunctionVersionType.Ver4_9: return "4.9";
                    case SetupFunctionVersionType.Ver4_10: return "4.10";
                    case SetupFunctionVersionType.Ver4_11: return "4.11";
                    case SetupFunctionVersionType.Ver4_12: return "4.12";
                    case SetupFunctionVersionType.Ver4_13: return "4.13";
                    case SetupFunctionVersionType.Ver5_0: return "5.0";
                    case SetupFunctionVersionType.Ver5_1: return "5.1";
                    case SetupFunctionVersionType.Ver5_2: return "5.2"; 
                    // Auto, which SetSetupFunctionVersion returns for service types it has no
                    // table for, and any other unlisted value are reported as "0".
                    default: return "0";
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupManager"/> class.
        /// set default loglevel and log directory
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <param name="serviceVersion">The service version.</param>
        public SetupManager(ApplicationType serviceType, string serviceVersion)
        {
            //default log settings of SDK library
            SDKServicePointManager.Log.OutputDirectory = @AppDomain.CurrentDomain.BaseDirectory;
            // Both constructors set logging through the SDKServicePointManager type itself rather
            // than an instance, so Debug level and the application base directory apply
            // process-wide. Each new SetupManager sets them again.
            SDKServicePointManager.Log.LogLevel = SDKLogLevel.Debug;

            this.mServiceType = serviceType;
            this.mServiceVersion = serviceVersion;
            // The arguments are the fields just assigned. For example, (ScanBrowser, "4.5") yields
            // Ver4_5, so SetupFunctionVersion reads "4.5".
            this.mSetupVersion = this.SetSetupFunctionVersion(this.mServiceType, this.mServiceVersion);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupManager"/> class.
        /// auth browser ( version will be fixed as ver1.0 )
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        public SetupManager(ApplicationType serviceType)
        {
            //default log settings of SDK library
            SDKServicePointManager.Log.OutputDirectory = @AppDomain.CurrentDomain.BaseDirectory;
            SDKServicePointManager.Log.LogLevel = SDKLogLevel.Debug;

            this.mServiceType = serviceType;
            // With the service version fixed at "1.0", the setup version depends only on the type.
            // PullPrintBrowser and ScanBrowser give Ver2_0, Setup falls to the default Ver4_0, and
            // an untabled type gives Auto.
            this.mServiceVersion = "1.0";
            this.mSetupVersion = this.SetSetupFunctionVersion(this.mServiceType, this.mServiceVersion);
        }
        #endregion

        #region -Public Methods
        /// <summary>
        /// Starts the u p nP search.
        /// </summary>
        public void StartUPnPSearch()
        {
            // The manager is created and subscribed only once. Repeated searches therefore reuse
            // one subscription instead of adding OnEventSearchDevice again, which would run it
            // several times per device.
            if (this.mSearchManager == null)
            {
                //create manager object
                this.mSearchManager = new SearchDeviceManager();
                this.mSearchManager.EventSearchDevice += this.OnEventSearchDevice;
            }

            //search setting
            SearchDeviceSettingNS.SearchDeviceSetting searchSetting = new SearchDeviceSettingNS.SearchDeviceSetting();

            //Upnp search setting
            searchSetting.Protocol = 1;
            // Searches with the default UPnP search target. It uses a timeout value of 30000 and
            // leaves out IPv6 and site-local addressing.
            searchSetting.UpnpSetting = new SearchDeviceSettingNS.UpnpSetting();
            searchSetting.UpnpSetting.IsSearchTargetDefault = true;

            searchSetting.UpnpSetting.Timeout = 30000;
            searchSetting.UpnpSetting.IsIPv6 = false;
            searchSetting.UpnpSetting.IsSiteLocal = false;

            try
            {
                // Results are not returned here; they arrive through OnEventSearchDevice as one
                // event per device and a final event with EndFlg set.
                this.mSearchManager.SearchDevice(searchSetting);
            }
            catch (Exception ex)
            {
                // Any SDK exception from starting the search reaches the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Stops the searching M fps.
        /// </summary>
        public void StopSearchingMFPs()
        {
            try
            {
                // A cancel is sent only while a search is running, so calling this after the
                // search has ended does nothing.
                if (this.mSearchManager.IsSearchRunning())
                {
                    this.mSearchManager.SearchCancel();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Called when [event search device].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SearchDeviceEventArgs"/> instance containing the event data.</param>
        public void OnEventSearchDevice(object sender, SearchDeviceEventArgs e)
        {
            //Search Completed or interrupted
            if (e.EndFlg)
            {
                // End of search, whether completed or interrupted. Subscribers receive the
                // accumulated list, which may be null if no device was added.
                SearchEndNotifyEventArgs searchEndEventArgs = new SearchEndNotifyEventArgs(this.mSearchMfpInfoList);
                this.SearchEndNotify(this, searchEndEventArgs);

                // The list is emptied after the handlers return, so the next search starts from
                // nothing.
                if (this.mSearchMfpInfoList != null)
                {
                    this.mSearchMfpInfoList.Clear();
                }

                //Search Completed
                return;
            }

            //mfp Info
            SearchMfpInfo searchMfpInfo = new SearchMfpInfo();
            // Each non-final event carries a single found device.
            searchMfpInfo.IPAddress = e.SearchDeviceInfo.IPAddress;

            DeviceDescriptionNS.DeviceDescription deviceDescription = null;
            //Retrieve Device Description
            StatusInfo statusInfo = this.GetDeviceDescription(e.SearchDeviceInfo.IPAddress, out deviceDescription);

            if (statusInfo.Result)
            {
                // Reached only on success, when GetDeviceDescription has filled deviceDescription
                // with the device's data.
                searchMfpInfo.ProductName = deviceDescription.Configuration.DeviceConfiguration.ProductName;

                // A description without an External section lists no function versions, so the
                // device is listed as unsupported.
                if (deviceDescription.External == null)
                {
                    searchMfpInfo.IsVersionSupported = false;
                }
                else
                {
                    // Each flag is set by any matching FunctionInfo entry and never cleared
                    // afterwards. The device is supported only if both a matching setup entry and
                    // a matching service entry exist.
                    bool setup = false;
                    bool service = false;

                    foreach (DeviceDescriptionNS.FunctionInfo info in deviceDescription.External.FunctionInfoList.FunctionInfo)
                    {
                        #region SetupCheck

                        // For a setup entry, the major and minor numbers must equal those of
                        // mSetupVersion. For example, Ver4_5 needs Major 4 and Minor 5. Auto
                        // accepts any setup entry. A setup version without its own case here
                        // leaves setup false.
                        if (info.Type == (byte)ApplicationType.Setup)
                        {
                            switch (this.mSetupVersion)
                            {
                                case SetupFunctionVersionType.Ver2_0:
                                    if (info.FunctionVersion.Major == 2 && info.FunctionVersion.Minor == 0)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver2_1:
                                    if (info.FunctionVersion.Major == 2 && info.FunctionVersion.Minor == 1)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver3_5:
                                    if (info.FunctionVersion.Major == 3 && info.FunctionVersion.Minor == 5)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver3_6:
                                    if (info.FunctionVersion.Major == 3 && info.FunctionVersion.Minor == 6)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver3_7:
                                    if (info.FunctionVersion.Major == 3 && info.FunctionVersion.Minor == 7)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver3_8:
                                    if (info.FunctionVersion.Major == 3 && info.FunctionVersion.Minor == 8)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver4_0:
                                    if (info.FunctionVersion.Major == 4 && info.FunctionVersion.Minor == 0)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver4_1:
                                    if (info.FunctionVersion.Major == 4 && info.FunctionVersion.Minor == 1)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver4_2:
                                    if (info.FunctionVersion.Major == 4 && info.FunctionVersion.Minor == 2)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver4_5:
                                    if (info.FunctionVersion.Major == 4 && info.FunctionVersion.Minor == 5)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver4_6:
                                    if (info.FunctionVersion.Major == 4 && info.FunctionVersion.Minor == 6)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver4_7:
                                    if (info.FunctionVersion.Major == 4 && info.FunctionVersion.Minor == 7)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver4_8:
                                    if (info.FunctionVersion.Major == 4 && info.FunctionVersion.Minor == 8)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Ver4_9:
                                    if (info.FunctionVersion.Major == 4 && info.FunctionVersion.Minor == 9)
                                    {
                                        setup = true;
                                    }
                                    break;

                                case SetupFunctionVersionType.Auto:
                                    setup = true;
                                    break;

                                default:
                                    setup = false;
                                    break;
                            }
                        }
                        #endregion

                        #region ServiceCheck
                        // The service entry is matched by comparing number text with the stored
                        // version parts. With mServiceVersion "4.5", version is {"4","5"}, so
                        // Major 4 and Minor 5 match. A version without a '.' gives a single part,
                        // and reading version[1] then throws out of the event handler.
                        if (info.Type == (byte)this.mServiceType)
                        {
                            string[] version = this.mServiceVersion.Split('.');

                            if (info.FunctionVersion.Major.ToString() == version[0])
                            {
                                if (info.FunctionVersion.Minor.ToString() == version[1])
                                {
                                    service = true;
                                }
                            }
                        }
                        #endregion
                    }

                    // For example, a device advertising Setup 4.5 but an older service version
                    // gets setup true and service false, and is listed as unsupported.
                    if (setup && service)
                    {
                        searchMfpInfo.IsVersionSupported = true;
                    }
                    else
                    {
                        searchMfpInfo.IsVersionSupported = false;
                    }
                }

                // mfp list
                if (this.mSearchMfpInfoList == null)
                {
                    // Created lazily, so it stays null until the first device with a readable
                    // description is found.
                    this.mSearchMfpInfoList = new List<SearchMfpInfo>();
                }

                this.mSearchMfpInfoList.Add(searchMfpInfo);

                // device description list
                if (this.mDeviceDescriptionList == null)
                {
                    // The same lazy creation appears in every method that touches the cache,
                    // because whichever method runs first must create it.
                    this.mDeviceDescriptionList = new SortedList<string, DeviceDescriptionNS.DeviceDescription>();
                }

                // remove old device description info
                if (this.mDeviceDescriptionList.Keys.Contains(e.SearchDeviceInfo.IPAddress))
                {
                    // SortedList.Add throws on a duplicate key, so the old entry is removed first.
                    // This also keeps a rediscovered device's port and SSL flag current.
                    this.mDeviceDescriptionList.Remove(e.SearchDeviceInfo.IPAddress);
                }

                // insert latest device description info
                this.mDeviceDescriptionList.Add(e.SearchDeviceInfo.IPAddress, deviceDescription);
            }
        }

        /// <summary>
        /// Retrieves the device description.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="deviceDescription">The device description.</param>
        /// <returns></returns>
        public StatusInfo GetDeviceDescription(string ipAddress, out DeviceDescriptionNS.DeviceDescription deviceDescription)
        {
            // A fresh SDK manager is used for every lookup. Nothing from it is kept apart from the
            // returned description.
            DeviceDescriptionManager manager = new DeviceDescriptionManager();
            // Assigned up front so the out parameter holds an object on every path. Callers must
            // still check Result before trusting its contents.
            deviceDescription = new DeviceDescriptionNS.DeviceDescription();

            DeviceDescriptionSettingNS.DeviceDescriptionSetting setting = new DeviceDescriptionSettingNS.DeviceDescriptionSetting();
            setting.IPAddress = ipAddress;
            StatusInfo info = new StatusInfo();

            try
            {
                // Only the string "1" in ResultStatusInfo counts as success; any other value takes
                // the failure branch.
                if (manager.GetDeviceDescription(setting, ref deviceDescription).ResultStatusInfo == "1")
                {
                    // device description list
                    if (this.mDeviceDescriptionList == null)
                    {
                        // The cache is only created here, not filled. Callers decide whether to
                        // add the description under the IP.
                        this.mDeviceDescriptionList = new SortedList<string, DeviceDescriptionNS.DeviceDescription>();
                    }

                    info.Result = true;
                }
                else
                {
                    info.Result = false;
                    StringBuilder settingBuilder = new StringBuilder();
                    settingBuilder.Append("    Cannot get Device Description.");
                    info.ErrorInfo = settingBuilder.ToString();
                }
            }
            catch (Exception ex)
            {
                info.Result = false;
                // The exception branch yields a "Failure." line, the fixed message and the
                // exception text on separate lines. The non-exception failure gives only the fixed
                // message.
                StringBuilder resBuilder = new StringBuilder("  Failure." + Environment.NewLine);
                resBuilder.Append("    Cannot get Device Description." + Environment.NewLine + ex.Message);
                info.ErrorInfo = resBuilder.ToString();
            }

            return info;
        }

        /// <summary>
        /// Retrieves the name of the device.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <param name="deviceInfo">The device information.</param>
        /// <returns></returns>
        public StatusInfo GetDeviceInformation(string ipAddress, string openApiUserName, string openApiPassword, out DeviceInfoNS.DeviceInfo deviceInfo)
        {
            StatusInfo info = new StatusInfo();

            try
            {
                // A null admin password is passed because reading device information uses only the
                // OpenAPI credentials.
                MainControlManagerFacade manager = this.CreateSetupManager(ipAddress, null, openApiUserName, openApiPassword);

                if (manager == null)
                {
                    deviceInfo = null;
                    info.Result = false;
                    StringBuilder resBuilder = new StringBuilder("  Failure. " + Environment.NewLine);
                    resBuilder.Append("    Cannot get OpenAPI Setting of the target MFP.");
                    info.ErrorInfo = resBuilder.ToString();
                }
                else
                {
                    // DeviceInfo is read from the manager only after GetDeviceInfo reports Normal.
                    if (manager.GetDeviceInfo() == ConnectionResult.Normal)
                    {
                        deviceInfo = manager.DeviceInfo;
                        info.Result = true;
                    }
                    else
                    {
                        deviceInfo = null;
                        info.Result = false;
                        StringBuilder resBuilder = new StringBuilder("  Failure." + Environment.NewLine);
                        resBuilder.Append("    Cannot get Device Information.");
                        info.ErrorInfo = resBuilder.ToString();
                    }
                }

            }
            // Common Exception Process
            catch (Exception ex)
            {
                deviceInfo = null;
                info.Result = false;
                // Only the exception message is kept, with no "Failure" prefix, unlike the login
                // and settings methods below.
                info.ErrorInfo = ex.Message;
            }

            return info;
        }

        /// <summary>
        /// Changes the authentication.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="isRelayAuthenticationMode">if set to <c>true</c> [is relay authentication mode].</param>
        /// <param name="boxAdminAllow">if set to <c>true</c> [box admin allow].</param>
        /// <param name="publicUserAllow">if set to <c>true</c> [public user allow].</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <param name="applicationType">Type of the application.</param>
        /// <returns></returns>
        public StatusInfo ChangeAuthentication(string ipAddress, string adminPassword, bool isRelayAuthenticationMode, bool boxAdminAllow, bool publicUserAllow, string openApiUserName, string openApiPassword, ApplicationType applicationType)
        {
            // The change is sent with a request object from the auth library, not through
            // CreateSetupManager, so it neither uses nor fills the description cache.
            StatusInfo info = new StatusInfo();

            try
            {
                //Authentication Browser
                ChangeAuthenticationSettingRequest request = new ChangeAuthenticationSettingRequest();

                // Set Request setting
                request.RelayAuthentication = isRelayAuthenticationMode;
                // The three flags are copied straight into the request; the device is not queried
                // beforehand.
                request.AllowBoxAdmin = boxAdminAllow;
                request.AllowPublicUser = publicUserAllow;
                request.ClientProtocol.OpenAPIAuthentication.LoginName = openApiUserName;
                request.ClientProtocol.OpenAPIAuthentication.Password = openApiPassword;
                // The SSL protocol is fixed to TLSv1 here, as in every request-object method in
                // this class.
                request.ClientProtocol.SslProtocolType = SslProtocolType.TLSv1;

                // The function version is chosen from applicationType: AuthenticationBrowser is
                // declared as 1.0 and every other type as 2.0.
                request.ClientProtocol.FunctionVersion.ApplicationType = applicationType;

                if (applicationType == ApplicationType.AuthenticationBrowser)
                {
                    request.ClientProtocol.FunctionVersion.Major = 1;
                    request.ClientProtocol.FunctionVersion.Minor = 0;
                }
                else
                {
                    request.ClientProtocol.FunctionVersion.Major = 2;
                    request.ClientProtocol.FunctionVersion.Minor = 0;
                }

                //If "true" Common Library Method is executed Normally
                if (request.Send(ipAddress, adminPassword))
                {
                    //Normal End
                    info.Result = true;
                }
                else
                {
                    //Abnormal End
                    info.Result = false;
                    // On a rejected request, the device's Nack error is appended after a
                    // "Failure." line by string concatenation.
                    info.ErrorInfo = "  Failure. " + Environment.NewLine + request.NackError;
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                info.Result = false;
                info.ErrorInfo = ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Confirms the job log memory status.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="applicationNumber">The application number.</param>
        /// <param name="item">The item.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <param name="resConfirm">The resource confirm.</param>
        /// <returns></returns>
        public StatusInfo ConfirmJobLogMemoryStatus(string ipAddress, string adminPassword, int applicationNumber, int item, string openApiUserName, string openApiPassword, ref ResConfirmNS.ResConfirm resConfirm)
        {
            StatusInfo info = new StatusInfo();

            try
            {
                // Uses the job-library manager, a different type from the setup-library manager
                // used elsewhere, so its settings objects come from the job-library namespaces
                // too.
                KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.MainControlManager manager = new KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.MainControlManager(ipAddress);

                // Same cache fill as CreateSetupManager, except that a failed description lookup
                // returns that lookup's StatusInfo directly instead of null.
                if (this.mDeviceDescriptionList == null)
                {
                    this.mDeviceDescriptionList = new SortedList<string, DeviceDescriptionNS.DeviceDescription>();
                }

                if (!this.mDeviceDescriptionList.ContainsKey(ipAddress))
                {
                    DeviceDescriptionNS.DeviceDescription deviceDescription;

                    StatusInfo deviceDescriptionRes = this.GetDeviceDescription(ipAddress, out deviceDescription);

                    if (deviceDescriptionRes.Result)
                    {
                        this.mDeviceDescriptionList.Add(ipAddress, deviceDescription);
                    }
                    else
                    {
                        return deviceDescriptionRes;
                    }
                }

                KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.CommonLibrarySettingNS.CommonLibrarySetting libSetting = new KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.CommonLibrarySettingNS.CommonLibrarySetting();
                libSetting.LogInfo = new KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.CommonLibrarySettingNS.LogInfo();
                libSetting.LogInfo.OutputFolder = @AppDomain.CurrentDomain.BaseDirectory;
                // The job library writes its logs to the application base directory, with output
                // type 8.
                libSetting.LogInfo.OutputType = 8;
                // Logging is initialised before the communication settings, mirroring the order of
                // the other direct-manager methods.
                manager.InitCommonLibrarySetting(libSetting);

                DeviceCommunicationSettingNS.DeviceCommunicationSetting deviceSetting = new DeviceCommunicationSettingNS.DeviceCommunicationSetting();
                //communication setting
                deviceSetting.FunctionVersionSetting = new DeviceCommunicationSettingNS.FunctionVersionSetting();
                deviceSetting.FunctionVersionSetting.FunctionVersion = new KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.Common.FunctionVersionNS.FunctionVersion();
                // Declares application type "4", which ToApplicationTypeString names
                // "JobManagement", at version 1.0 with an empty Special field.
                deviceSetting.FunctionVersionSetting.FunctionVersion.ApplicationType = "4";
                deviceSetting.FunctionVersionSetting.FunctionVersion.Major = "1";
                deviceSetting.FunctionVersionSetting.FunctionVersion.Minor = "0";
                deviceSetting.FunctionVersionSetting.FunctionVersion.Special = "";

                deviceSetting.SendSetting = new DeviceCommunicationSettingNS.SendSetting();
                // The cache is guaranteed to hold ipAddress here, because the block above either
                // added it or returned.
                deviceSetting.SendSetting.Ssl = this.mDeviceDescriptionList[ipAddress].Configuration.OpenApiConfiguration.Ssl;
                deviceSetting.SendSetting.Port = this.mDeviceDescriptionList[ipAddress].Configuration.OpenApiConfiguration.PortNo;
                // A timeout value of 5000 is used, shorter than the 30000 of the setup-library
                // methods and the 10000 of CreateSetupManager.
                deviceSetting.SendSetting.Timeout = 5000;
                deviceSetting.SendSetting.OpenAPIAuthentication = new DeviceCommunicationSettingNS.OpenAPIAuthentication();
                deviceSetting.SendSetting.OpenAPIAuthentication.UserName = openApiUserName;
                deviceSetting.SendSetting.OpenAPIAuthentication.Password = openApiPassword;

                deviceSetting.SendSetting.OpenAPIVersion = new DeviceCommunicationSettingNS.OpenAPIVersion();
                deviceSetting.SendSetting.OpenAPIVersion.ProtocolVersion = new DeviceCommunicationSettingNS.ProtocolVersion();
                deviceSetting.SendSetting.OpenAPIVersion.ProtocolVersion.Major = "101";
                // The protocol version 101.0 is the same in every direct-manager method of this
                // class.
                deviceSetting.SendSetting.OpenAPIVersion.ProtocolVersion.Minor = "0";

                deviceSetting.DeviceLoginSetting = new KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.Common.DeviceLoginSettingNS.DeviceLoginSetting();
                deviceSetting.DeviceLoginSetting.OperatorInfo = new KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.Common.DeviceLoginSettingNS.OperatorInfo();
                // Logs in as operator "LogAdmin" using the caller's admin password, with a
                // DeviceLock value of "2". The setup-library methods use "Admin" and "1" instead.
                deviceSetting.DeviceLoginSetting.OperatorInfo.UserName = "LogAdmin";
                deviceSetting.DeviceLoginSetting.OperatorInfo.UserPassword = adminPassword;
                deviceSetting.DeviceLoginSetting.DeviceLock = "2";

                manager.InitDeviceCommunicationSetting(deviceSetting);

                KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqConfirmNS.ReqConfirm request = new KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqConfirmNS.ReqConfirm();
                // Both numbers travel as their decimal text. For example, item 3 and
                // applicationNumber 12 become "3" and "12".
                request.Item = item.ToString();
                request.ApplicationRegistration = new KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.ReqConfirmNS.ApplicationRegistration();
                request.ApplicationRegistration.No = applicationNumber.ToString();

                // The SDK fills resConfirm through the ref parameter. On failure it is left as the
                // SDK set it.
                KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.StatusInfoNS.StatusInfo statusInfo = manager.Confirm(request, ref resConfirm);

                // As in the other methods, only TotalStatus "1" counts as success.
                if (statusInfo.TotalStatus == "1")
                {
                    info.Result = true;
                }
                else
                {
                    info.Result = false;
                    StringBuilder resBuilder = new StringBuilder("  Failure. ");

                    resBuilder.Append(Environment.NewLine);

                    // The error text is built inline because these entries are job-library
                    // StatusErrorInfo objects, while ToErrorString accepts only the setup-library
                    // type.
                    foreach (KONICAMINOLTA.OpenAPISDK.SequenceJobLibrary.IF.StatusInfoNS.StatusErrorInfo errorInfo in statusInfo.ErrorInfoList.StatusErrorInfo)
                    {
                        // StatusID "1" entries carry a Nack result with a code and description.
                        // Every other entry is read as a SOAP-style fault through Fault.detail.
                        if (errorInfo.StatusID == "1")
                        {
                            resBuilder.Append(string.Format("   MFP returned Nack Response in {0}. {1}:{2}", errorInfo.ProcessName, errorInfo.Result.ErrorInfo.Code, errorInfo.Result.ErrorInfo.Description));
                        }
                        else
                        {
                            resBuilder.Append(string.Format("   MFP returned Fault Response in {0}. {1}:{2}", errorInfo.ProcessName, errorInfo.Fault.detail.Result.ErrorDetails, errorInfo.Fault.detail.Result.ErrorDescription));
                        }
                    }

                    info.ErrorInfo = resBuilder.ToString();
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                info.Result = false;
                info.ErrorInfo = ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Creates the setup manager.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <returns></returns>
        public MainControlManagerFacade CreateSetupManager(string ipAddress, string adminPassword, string openApiUserName, string openApiPassword)
        {
            // Central factory for the facade-based instance methods: it returns a configured
            // manager, or null when the device description cannot be read.
            try
            {
                //MfpRequest object creation and log information setting
                MainControlManagerFacade manager = new MainControlManagerFacade(ipAddress);
                // The facade logs at Debug level into a Log folder under the application base
                // directory.
                manager.InitCommonLibrarySetting(LogLevel.Debug, AppDomain.CurrentDomain.BaseDirectory + @"\Log");

                if (this.mDeviceDescriptionList == null)
                {
                    this.mDeviceDescriptionList = new SortedList<string, DeviceDescriptionNS.DeviceDescription>();
                }

                // A description is fetched only on a cache miss. A cached IP reuses its stored
                // port and SSL flag without contacting the device.
                if (!this.mDeviceDescriptionList.ContainsKey(ipAddress))
                {
                    DeviceDescriptionNS.DeviceDescription deviceDescription;

                    StatusInfo deviceDescriptionRes = this.GetDeviceDescription(ipAddress, out deviceDescription);

                    if (deviceDescriptionRes.Result)
                    {
                        this.mDeviceDescriptionList.Add(ipAddress, deviceDescription);
                    }
                    else
                    {
                        // Returns null instead of throwing, and every caller turns null into the
                        // "Cannot get OpenAPI Setting of the target MFP." status.
                        return null;
                    }
                }
                //communication setting with device
                manager.InitDeviceCommunicationSetting(
                    this.mSetupVersion,
                    this.mDeviceDescriptionList[ipAddress].Configuration.OpenApiConfiguration.PortNo,
                    10000,
                    this.mDeviceDescriptionList[ipAddress].Configuration.OpenApiConfiguration.Ssl,
                    openApiUserName,
                    openApiPassword,
                    "Admin",
                    adminPassword);

                // The manager comes back configured with mSetupVersion, the cached port, a timeout
                // value of 10000, the cached SSL flag, the OpenAPI credentials and operator
                // "Admin". The admin password may be null for read-only callers.
                return manager;
            }
            catch (Exception ex)
            {
                // Exceptions propagate, so each caller's own catch turns them into a failed
                // StatusInfo.
                throw ex;
            }
        }

        /// <summary>
        /// MFP login.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <returns></returns>
        public StatusInfo MfpLogin(string ipAddress, string adminPassword, string openApiUserName, string openApiPassword)
        {
            StatusInfo info = new StatusInfo();
            try
            {
                // Each call builds a new manager, so a login made here is not tied to any manager
                // kept by this class.
                MainControlManagerFacade manager = this.CreateSetupManager(ipAddress, adminPassword, openApiUserName, openApiPassword);

                if (manager == null)
                {
                    info.Result = false;
                    StringBuilder resBuilder = new StringBuilder("  Failure. " + Environment.NewLine);
                    resBuilder.Append("    Cannot get OpenAPI Setting of the target MFP.");
                    info.ErrorInfo = resBuilder.ToString();
                }
                else
                {
                    // Any result other than Normal is explained by LastConnectionError, which the
                    // manager keeps after the failed call.
                    if (manager.Login() == ConnectionResult.Normal)
                    {
                        info.Result = true;
                    }
                    else
                    {
                        info.Result = false;
                        info.ErrorInfo = this.ToErrorString(manager.LastConnectionError.ErrorInfoList.StatusErrorInfo);
                    }
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                info.Result = false;
                // Exception text is prefixed with "Failure" and a line break, a format shared by
                // most facade-based methods below.
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// MFP login with static method.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="appConfig">The application configuration.</param>
        /// <returns></returns>
        public static bool AdminLogin(string ipAddress, string adminPassword, AppConfig appConfig)
        {
            // Static, so it uses neither the description cache nor the setup version of any
            // instance. The version comes only from appConfig.
            LoginAdminRequest request = new LoginAdminRequest();

            //If the user specified the functionversion to be used, set it.
            if (appConfig.SetupFunctionVersion != null)
            {
                // With no SetupFunctionVersion in the config, the request's own default function
                // version is sent.
                request.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }

            // The result of Send is returned as is. False covers every non-accepted outcome, and
            // no error detail reaches the caller.
            request.ClientProtocol.SslProtocolType = SslProtocolType.TLSv1;

            //Execution request and retrieval response. After that, check to see if it is allowed to execute the following process. 
            //To specify an unmatched IP configured with the topic tab | OpenAPI setting of Web Config Tool, true could not be return.
            return request.Send(ipAddress, adminPassword);
        }

        /// <summary>
        /// MFP logout.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <returns></returns>
        public StatusInfo MfpLogout(string ipAddress, string adminPassword, string openApiUserName, string openApiPassword)
        {
            StatusInfo info = new StatusInfo();
            try
            {
                MainControlManagerFacade manager = this.CreateSetupManager(ipAddress, adminPassword, openApiUserName, openApiPassword);

                if (manager == null)
                {
                    info.Result = false;
                    StringBuilder resBuilder = new StringBuilder("  Failure. " + Environment.NewLine);
                    resBuilder.Append("    Cannot get OpenAPI Setting of the target MFP.");
                    info.ErrorInfo = resBuilder.ToString();
                }
                else
                {
                    // Uses a new manager configured like the one in MfpLogin, so logout is sent
                    // with the same credentials and cached connection data.
                    if (manager.Logout() == ConnectionResult.Normal)
                    {
                        info.Result = true;
                    }
                    else
                    {
                        info.Result = false;
                        info.ErrorInfo = this.ToErrorString(manager.LastConnectionError.ErrorInfoList.StatusErrorInfo);
                    }
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                info.Result = false;
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// MFP logout with static method.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="appConfig">The application configuration.</param>
        /// <returns></returns>
        public static bool AdminLogout(string ipAddress, AppConfig appConfig)
        {
            // Logout is sent without the admin password, unlike AdminLogin.
            LogoutAdminRequest reqLogout = new LogoutAdminRequest();

            //If the user specified the functionversion to be used, set it.
            if (appConfig.SetupFunctionVersion != null)
            {
                reqLogout.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                reqLogout.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }

            reqLogout.ClientProtocol.SslProtocolType = SslProtocolType.TLSv1;

            // A client certificate file is attached only when a path is configured. An empty or
            // null path sends without one.
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
            {
                reqLogout.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;
            }

            //Execution request and retrieval response. 
            return reqLogout.Send(ipAddress);
        }

        /// <summary>
        /// Checks the device availability.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <returns></returns>
        public StatusInfo CheckDeviceAvailability(string ipAddress, string adminPassword, string openApiUserName, string openApiPassword)
        {
            StatusInfo info = new StatusInfo();
            try
            {
                MainControlManagerFacade manager = this.CreateSetupManager(ipAddress, adminPassword, openApiUserName, openApiPassword);
                if (manager == null)
                {
                    info.Result = false;
                    StringBuilder resBuilder = new StringBuilder("  Failure. " + Environment.NewLine);
                    resBuilder.Append("    Cannot get OpenAPI Setting of the target MFP.");
                    info.ErrorInfo = resBuilder.ToString();
                }
                else
                {
                    // IsDeviceAlive is the only call made, so a Normal result means the device
                    // answered with these credentials and connection settings.
                    if (manager.IsDeviceAlive() == ConnectionResult.Normal)
                    {
                        info.Result = true;
                    }
                    else
                    {
                        info.Result = false;
                        info.ErrorInfo = this.ToErrorString(manager.LastConnectionError.ErrorInfoList.StatusErrorInfo);
                    }
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                info.Result = false;
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Gets the application list.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <param name="applicationList">The application list.</param>
        /// <returns></returns>
        public StatusInfo GetApplicationList(string ipAddress, string openApiUserName, string openApiPassword, out ApplicationInfoNS.ApplicationInfoCollection applicationList)
        {
            StatusInfo info = new StatusInfo();
            try
            {

                // No admin password is supplied; listing applications here relies on the OpenAPI
                // credentials.
                MainControlManagerFacade manager = this.CreateSetupManager(ipAddress, null, openApiUserName, openApiPassword);

                if (manager == null)
                {
                    info.Result = false;
                    StringBuilder resBuilder = new StringBuilder("  Failure. " + Environment.NewLine);
                    resBuilder.Append(" Cannot get OpenAPI Setting of the target MFP.");
                    info.ErrorInfo = resBuilder.ToString();
                    applicationList = null;
                }
                else
                {
                    // The manager fills applicationList. Any non-Normal result resets it to null,
                    // so callers see either a full list or null.
                    if (manager.GetApplicationList(out applicationList) == ConnectionResult.Normal)
                    {
                        info.Result = true;
                    }
                    else
                    {
                        applicationList = null;
                        info.Result = false;
                        info.ErrorInfo = this.ToErrorString(manager.LastConnectionError.ErrorInfoList.StatusErrorInfo);
                    }
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                applicationList = null;
                info.Result = false;
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Deletes the application.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="targetAppNo">The target application no.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <returns></returns>
        public StatusInfo DeleteApplication(string ipAddress, string adminPassword, int targetAppNo, string openApiUserName, string openApiPassword)
        {
            StatusInfo info = new StatusInfo();
            try
            {
                MainControlManagerFacade manager = this.CreateSetupManager(ipAddress, adminPassword, openApiUserName, openApiPassword);

                if (manager == null)
                {
                    info.Result = false;
                    StringBuilder resBuilder = new StringBuilder("  Failure. " + Environment.NewLine);
                    resBuilder.Append("    Cannot get OpenAPI Setting of the target MFP.");
                    info.ErrorInfo = resBuilder.ToString();
                }
                else
                {
                    // targetAppNo is passed unchanged; whether the number exists is left to the
                    // device to report.
                    if (manager.DeleteApplication(targetAppNo) == ConnectionResult.Normal)
                    {
                        info.Result = true;
                    }
                    else
                    {
                        info.Result = false;
                        info.ErrorInfo = this.ToErrorString(manager.LastConnectionError.ErrorInfoList.StatusErrorInfo);
                    }
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                info.Result = false;
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Sets the job log settings.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="reqSetDeviceSetting">The req set device setting.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <returns></returns>
        public StatusInfo SetJobLogSettings(string ipAddress, string adminPassword, ReqSetDeviceSettingNS.ReqSetDeviceSetting reqSetDeviceSetting, string openApiUserName, string openApiPassword)
        {
            StatusInfo info = new StatusInfo();
            try
            {
                //MfpRequest object creation and log information setting
                MainControlManager manager = new MainControlManager(ipAddress);

                // Uses the setup-library manager directly instead of CreateSetupManager. It sets
                // its own fixed function version rather than mSetupVersion, with logs under the
                // Log folder at a MaxSize of 10 and output type 2.
                CommonLibrarySettingNS.CommonLibrarySetting libSetting = new CommonLibrarySettingNS.CommonLibrarySetting();
                libSetting.LogInfo = new CommonLibrarySettingNS.LogInfo();
                libSetting.LogInfo.OutputFolder = @AppDomain.CurrentDomain.BaseDirectory + @"\Log";
                libSetting.LogInfo.MaxSize = 10;
                libSetting.LogInfo.OutputType = 2;
                manager.InitCommonLibrarySetting(libSetting);

                if (this.mDeviceDescriptionList == null)
                {
                    this.mDeviceDescriptionList = new SortedList<string, DeviceDescriptionNS.DeviceDescription>();
                }

                // Same cache fill as in ConfirmJobLogMemoryStatus: a failed description lookup
                // returns that StatusInfo unchanged.
                if (!this.mDeviceDescriptionList.ContainsKey(ipAddress))
                {
                    DeviceDescriptionNS.DeviceDescription deviceDescription;

                    StatusInfo deviceDescriptionRes = this.GetDeviceDescription(ipAddress, out deviceDescription);

                    if (deviceDescriptionRes.Result)
                    {
                        this.mDeviceDescriptionList.Add(ipAddress, deviceDescription);
                    }
                    else
                    {
                        return deviceDescriptionRes;
                    }
                }

                //communication setting
                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.DeviceCommunicationSetting deviceSetting = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.DeviceCommunicationSetting();
                deviceSetting.DeviceLoginSetting = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DeviceLoginSettingNS.DeviceLoginSetting();
                // Logs in as "Admin" with the caller's password, using DeviceLock "1".
                deviceSetting.DeviceLoginSetting.DeviceLock = "1";
                deviceSetting.DeviceLoginSetting.OperatorInfo = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DeviceLoginSettingNS.OperatorInfo();
                deviceSetting.DeviceLoginSetting.OperatorInfo.UserName = "Admin";
                deviceSetting.DeviceLoginSetting.OperatorInfo.UserPassword = adminPassword;
                deviceSetting.SendSetting = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.SendSetting();
                // A timeout value of 30000, with the port and SSL flag from the cache. Unlike
                // GetJobLogSetting, no SslProtocolType is set here.
                deviceSetting.SendSetting.Timeout = 30000;
                deviceSetting.SendSetting.Ssl = this.mDeviceDescriptionList[ipAddress].Configuration.OpenApiConfiguration.Ssl;
                deviceSetting.SendSetting.Port = this.mDeviceDescriptionList[ipAddress].Configuration.OpenApiConfiguration.PortNo;

                deviceSetting.SendSetting.OpenAPIVersion = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.OpenAPIVersion();
                deviceSetting.SendSetting.OpenAPIVersion.ProtocolVersion = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.ProtocolVersion();
                deviceSetting.SendSetting.OpenAPIVersion.ProtocolVersion.Major = "101";
                deviceSetting.SendSetting.OpenAPIVersion.ProtocolVersion.Minor = "0";

                deviceSetting.SendSetting.OpenAPIAuthentication = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.OpenAPIAuthentication();
                deviceSetting.SendSetting.OpenAPIAuthentication.UserName = openApiUserName;
                deviceSetting.SendSetting.OpenAPIAuthentication.Password = openApiPassword;

                deviceSetting.FunctionVersionSetting = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.FunctionVersionSetting();
                deviceSetting.FunctionVersionSetting.FunctionVersion = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion();
                // Application type "6" is the code ToApplicationTypeString names "Setup", so the
                // request is declared as setup function 2.0 whatever the instance's setup version.
                deviceSetting.FunctionVersionSetting.FunctionVersion.ApplicationType = "6"; //service type
                deviceSetting.FunctionVersionSetting.FunctionVersion.Major = "2";       //major version
                deviceSetting.FunctionVersionSetting.FunctionVersion.Minor = "0";       //minor version
                manager.InitDeviceCommunicationSetting(deviceSetting);

                //execute
                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.StatusInfoNS.StatusInfo resultInfo = manager.SetDeviceSetting(reqSetDeviceSetting);

                //result
                if (resultInfo.TotalStatus == "1")
                {
                    // Success again means TotalStatus "1".
                    info.Result = true;
                }
                else
                {
                    info.Result = false;
                    // Unlike ToErrorString, this message starts with a bare line break and has no
                    // "Failure." header before the per-entry lines.
                    StringBuilder resBuilder = new StringBuilder();

                    resBuilder.Append(Environment.NewLine);

                    foreach (KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.StatusInfoNS.StatusErrorInfo errorInfo in resultInfo.ErrorInfoList.StatusErrorInfo)
                    {
                        if (errorInfo.StatusID == "1")
                        {
                            resBuilder.Append(string.Format("   MFP returned Nack Response in {0}. {1}:{2}", errorInfo.ProcessName, errorInfo.Result.ErrorInfo.Code, errorInfo.Result.ErrorInfo.Description));
                        }
                        else
                        {
                            // Entries whose StatusID is not "1" are read through Fault.detail, the
                            // same split as in ToErrorString.
                            resBuilder.Append(string.Format("   MFP returned Fault Response in {0}. {1}:{2}", errorInfo.ProcessName, errorInfo.Fault.detail.Result.ErrorDetails, errorInfo.Fault.detail.Result.ErrorDescription));
                        }
                    }

                    info.ErrorInfo = resBuilder.ToString();
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                info.Result = false;
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Gets the job log setting.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="settingType">Type of the setting.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <param name="resGetDeviceSetting">The resource get device setting.</param>
        /// <returns></returns>
        public StatusInfo GetJobLogSetting(string ipAddress, string adminPassword, string settingType, string openApiUserName, string openApiPassword, ref KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ResGetDeviceSettingNS.ResGetDeviceSetting resGetDeviceSetting)
        {
            StatusInfo info = new StatusInfo();
            try
            {
                //MfpRequest object creation
                MainControlManager manager = new MainControlManager(ipAddress);

                //Log setting
                CommonLibrarySettingNS.CommonLibrarySetting libSetting = new CommonLibrarySettingNS.CommonLibrarySetting();
                libSetting.LogInfo = new CommonLibrarySettingNS.LogInfo();
                // Logs go to the application base directory itself, not to its Log subfolder as in
                // SetJobLogSettings.
                libSetting.LogInfo.OutputFolder = @AppDomain.CurrentDomain.BaseDirectory;
                libSetting.LogInfo.MaxSize = 10;
                libSetting.LogInfo.OutputType = 2;
                manager.InitCommonLibrarySetting(libSetting);

                if (this.mDeviceDescriptionList == null)
                {
                    this.mDeviceDescriptionList = new SortedList<string, DeviceDescriptionNS.DeviceDescription>();
                }

                if (!this.mDeviceDescriptionList.ContainsKey(ipAddress))
                {
                    DeviceDescriptionNS.DeviceDescription deviceDescription;

                    StatusInfo deviceDescriptionRes = this.GetDeviceDescription(ipAddress, out deviceDescription);

                    if (deviceDescriptionRes.Result)
                    {
                        this.mDeviceDescriptionList.Add(ipAddress, deviceDescription);
                    }
                    else
                    {
                        return deviceDescriptionRes;
                    }
                }

                //communication setting
                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.DeviceCommunicationSetting deviceSetting
                    = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.DeviceCommunicationSetting();
                deviceSetting.DeviceLoginSetting = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DeviceLoginSettingNS.DeviceLoginSetting();
                deviceSetting.DeviceLoginSetting.DeviceLock = "1";
                deviceSetting.DeviceLoginSetting.OperatorInfo = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DeviceLoginSettingNS.OperatorInfo();
                deviceSetting.DeviceLoginSetting.OperatorInfo.UserName = "Admin";
                deviceSetting.DeviceLoginSetting.OperatorInfo.UserPassword = adminPassword;
                deviceSetting.SendSetting = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.SendSetting();
                deviceSetting.SendSetting.Timeout = 30000;
                deviceSetting.SendSetting.Ssl = this.mDeviceDescriptionList[ipAddress].Configuration.OpenApiConfiguration.Ssl;
                deviceSetting.SendSetting.Port = this.mDeviceDescriptionList[ipAddress].Configuration.OpenApiConfiguration.PortNo;
                // Sets TLSv1 on the send settings explicitly, which SetJobLogSettings leaves to
                // the SDK default.
                deviceSetting.SendSetting.SslProtocolType = KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.SslProtocolType.TLSv1;
                deviceSetting.SendSetting.OpenAPIVersion = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.OpenAPIVersion();
                deviceSetting.SendSetting.OpenAPIVersion.ProtocolVersion = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.ProtocolVersion();
                deviceSetting.SendSetting.OpenAPIVersion.ProtocolVersion.Major = "101";
                deviceSetting.SendSetting.OpenAPIVersion.ProtocolVersion.Minor = "0";
                deviceSetting.SendSetting.OpenAPIAuthentication = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.OpenAPIAuthentication();
                deviceSetting.SendSetting.OpenAPIAuthentication.UserName = openApiUserName;
                deviceSetting.SendSetting.OpenAPIAuthentication.Password = openApiPassword;
                deviceSetting.FunctionVersionSetting = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.FunctionVersionSetting();
                deviceSetting.FunctionVersionSetting.FunctionVersion = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion();
                deviceSetting.FunctionVersionSetting.FunctionVersion.ApplicationType = "6"; //service type
                deviceSetting.FunctionVersionSetting.FunctionVersion.Major = "2";       //major version
                deviceSetting.FunctionVersionSetting.FunctionVersion.Minor = "0";       //minor version
                // The rest of the communication setting matches SetJobLogSettings: operator
                // "Admin", DeviceLock "1", protocol 101.0 and setup type "6" at 2.0.
                manager.InitDeviceCommunicationSetting(deviceSetting);

                //settinf of specific function for request
                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqGetDeviceSettingNS.ReqGetDeviceSetting reqGetDeviceSetting = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqGetDeviceSettingNS.ReqGetDeviceSetting();
                // settingType is passed through as text and selects which device setting group the
                // response carries.
                reqGetDeviceSetting.SettingType = settingType;

                //execute
                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.StatusInfoNS.StatusInfo resultInfo = manager.GetDeviceSetting(reqGetDeviceSetting, ref resGetDeviceSetting);

                //result
                if (resultInfo.TotalStatus == "1")
                {
                    info.Result = true;
                }
                else
                {
                    info.Result = false;
                    // The setup-library result type matches ToErrorString's parameter, so the
                    // shared formatter is used here.
                    info.ErrorInfo = this.ToErrorString(resultInfo.ErrorInfoList.StatusErrorInfo);
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                // Only the exception path clears resGetDeviceSetting. After a non-"1" status, it
                // keeps whatever the SDK put there.
                resGetDeviceSetting = null;
                info.Result = false;
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Gets the browser setting.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <param name="browserSettings">The browser settings.</param>
        /// <returns></returns>
        public StatusInfo GetBrowserSetting(string ipAddress, string adminPassword, string openApiUserName, string openApiPassword, out KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceSettingNS.BrowserSetting browserSettings)
        {
            StatusInfo info = new StatusInfo();
            try
            {
                MainControlManagerFacade manager = this.CreateSetupManager(ipAddress, adminPassword, openApiUserName, openApiPassword);

                if (manager == null)
                {
                    browserSettings = null;
                    info.Result = false;
                    StringBuilder resBuilder = new StringBuilder("  Failure. " + Environment.NewLine);
                    resBuilder.Append("    Cannot get OpenAPI Setting of the target MFP.");
                    info.ErrorInfo = resBuilder.ToString();
                }
                else
                {
                    // browserSettings is assigned by the manager on every call. On a non-Normal
                    // result it is not reset, unlike the application and certificate lists.
                    if (manager.GetBrowserSetting(out browserSettings) == ConnectionResult.Normal)
                    {
                        info.Result = true;
                    }
                    else
                    {
                        info.Result = false;
                        info.ErrorInfo = this.ToErrorString(manager.LastConnectionError.ErrorInfoList.StatusErrorInfo);
                    }
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                browserSettings = null;
                info.Result = false;
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Gets the name of the application button.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <param name="buttonName">Name of the button.</param>
        /// <returns></returns>
        public StatusInfo GetApplicationButtonName(string ipAddress, string adminPassword, string openApiUserName, string openApiPassword, out string buttonName)
        {
            StatusInfo info = new StatusInfo();
            // Initialised first so the out parameter has a value on every path, including a null
            // manager and an exception. Failure paths therefore yield an empty string.
            buttonName = string.Empty;
            try
            {

                MainControlManagerFacade manager = this.CreateSetupManager(ipAddress, adminPassword, openApiUserName, openApiPassword);

                if (manager == null)
                {
                    info.Result = false;
                    StringBuilder resBuilder = new StringBuilder("  Failure. " + Environment.NewLine);
                    resBuilder.Append("    Cannot get OpenAPI Setting of the target MFP.");
                    info.ErrorInfo = resBuilder.ToString();
                }
                else
                {
                    // The name is read through the facade's external-apps button call and is
                    // meaningful only when Normal is returned.
                    if (manager.GetExternalAppsButtonName(out buttonName) == ConnectionResult.Normal)
                    {
                        info.Result = true;
                    }
                    else
                    {
                        info.Result = false;
                        info.ErrorInfo = this.ToErrorString(manager.LastConnectionError.ErrorInfoList.StatusErrorInfo);
                    }
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                info.Result = false;
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Sets the name of the application button.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="buttonName">Name of the button.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <returns></returns>
        public StatusInfo SetApplicationButtonName(string ipAddress, string adminPassword, string buttonName, string openApiUserName, string openApiPassword)
        {
            StatusInfo info = new StatusInfo();
            try
            {
                MainControlManagerFacade manager = this.CreateSetupManager(ipAddress, adminPassword, openApiUserName, openApiPassword);

                if (manager == null)
                {
                    info.Result = false;
                    StringBuilder resBuilder = new StringBuilder("  Failure. " + Environment.NewLine);
                    resBuilder.Append("    Cannot get OpenAPI Setting of the target MFP.");
                    info.ErrorInfo = resBuilder.ToString();
                }
                else
                {
                    // buttonName is sent as given; any length or content check is left to the
                    // device.
                    if (manager.SetExternalAppsButtonName(buttonName) == ConnectionResult.Normal)
                    {
                        info.Result = true;
                    }
                    else
                    {
                        info.Result = false;
                        info.ErrorInfo = this.ToErrorString(manager.LastConnectionError.ErrorInfoList.StatusErrorInfo);
                    }
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                info.Result = false;
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Sets the browser certificate.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="certificateType">Type of the certificate.</param>
        /// <param name="password">The password.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <param name="certificateID">The certificate identifier.</param>
        /// <returns></returns>
        public StatusInfo SetBrowserCertificate(string ipAddress, string adminPassword, KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationSettingNS.CertificateType certificateType, string password, string filePath, string openApiUserName, string openApiPassword, out long certificateID)
        {
            StatusInfo info = new StatusInfo();
            // Starts at 0 so callers get 0 whenever no certificate was registered, including every
            // failure path.
            certificateID = 0;
            try
            {
                MainControlManagerFacade manager = this.CreateSetupManager(ipAddress, adminPassword, openApiUserName, openApiPassword);

                if (manager == null)
                {
                    info.Result = false;
                    StringBuilder resBuilder = new StringBuilder("  Failure. " + Environment.NewLine);
                    resBuilder.Append(" Cannot get OpenAPI Setting of the target MFP.");
                    info.ErrorInfo = resBuilder.ToString();
                }
                else
                {
                    //check the file path is exist or not
                    if (!File.Exists(filePath))
                    {
                        // The file check comes after the manager is built, so a missing file is
                        // reported only after the device description has been fetched or found in
                        // the cache.
                        info.Result = false;
                        info.ErrorInfo = "Failure " + Environment.NewLine + "the specified file not Exists.";
                        return info;
                    }

                    //read the file and analyse the input stream
                    using (StreamReader reader = new StreamReader(filePath))
                    {
                        // The reader is used only to open the file. Its BaseStream passes the raw
                        // bytes, and the using block closes the file once the call returns.
                        if (manager.SetBrowserCertificate(certificateType, password, reader.BaseStream, out certificateID) == ConnectionResult.Normal)
                        {
                            info.Result = true;
                        }
                        else
                        {
                            info.Result = false;
                            info.ErrorInfo = this.ToErrorString(manager.LastConnectionError.ErrorInfoList.StatusErrorInfo);
                        }
                    }
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                info.Result = false;
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Gets the browser certificate list.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <param name="certificateType">Type of the certificate.</param>
        /// <param name="browserCertificateList">The browser certificate list.</param>
        /// <returns></returns>
        public StatusInfo GetBrowserCertificateList(string ipAddress, string adminPassword, string openApiUserName, string openApiPassword, KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationSettingNS.CertificateType certificateType, out KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationSettingNS.BrowserCertificateCollection browserCertificateList)
        {
            StatusInfo info = new StatusInfo();
            try
            {
                MainControlManagerFacade manager = this.CreateSetupManager(ipAddress, adminPassword, openApiUserName, openApiPassword);

                if (manager == null)
                {
                    info.Result = false;
                    // Assigned on the null-manager path because an out parameter must be set
                    // before returning.
                    browserCertificateList = null;
                    StringBuilder resBuilder = new StringBuilder("  Failure. " + Environment.NewLine);
                    resBuilder.Append(" Cannot get OpenAPI Setting of the target MFP.");
                    info.ErrorInfo = resBuilder.ToString();
                }
                else
                {
                    // certificateType limits which certificates the device lists. A non-Normal
                    // result clears the list to null.
                    if (manager.GetBrowserCertificateList(certificateType, out browserCertificateList) == ConnectionResult.Normal)
                    {
                        info.Result = true;
                    }
                    else
                    {
                        browserCertificateList = null;
                        info.Result = false;
                        info.ErrorInfo = this.ToErrorString(manager.LastConnectionError.ErrorInfoList.StatusErrorInfo);
                    }
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                browserCertificateList = null;
                info.Result = false;
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Deletes the browser certificate.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="certificateID">The certificate identifier.</param>
        /// <param name="openApiUserName">Name of the open API user.</param>
        /// <param name="openApiPassword">The open API password.</param>
        /// <returns></returns>
        public StatusInfo DeleteBrowserCertificate(string ipAddress, string adminPassword, int certificateID, string openApiUserName, string openApiPassword)
        {
            StatusInfo info = new StatusInfo();
            try
            {
                MainControlManagerFacade manager = this.CreateSetupManager(ipAddress, adminPassword, openApiUserName, openApiPassword);

                if (manager == null)
                {
                    info.Result = false;
                    StringBuilder resBuilder = new StringBuilder("  Failure. " + Environment.NewLine);
                    resBuilder.Append("    Cannot get OpenAPI Setting of the target MFP.");
                    info.ErrorInfo = resBuilder.ToString();
                }
                else
                {
                    // Identifies the certificate by the ID the device assigned, as returned by
                    // SetBrowserCertificate.
                    if (manager.DeleteBrowserCertificate(certificateID) == ConnectionResult.Normal)
                    {
                        info.Result = true;
                    }
                    else
                    {
                        info.Result = false;
                        info.ErrorInfo = this.ToErrorString(manager.LastConnectionError.ErrorInfoList.StatusErrorInfo);
                    }
                }
            }
            // Common Exception Process
            catch (Exception ex)
            {
                info.Result = false;
                info.ErrorInfo = "Failure " + Environment.NewLine + ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Gets the application list.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="appConfig">The application configuration.</param>
        /// <returns></returns>
        public static ApplicationInfoCollection GetApplicationList(string ipAddress, AppConfig appConfig)
        {
            // Static counterpart of the instance GetApplicationList. It needs no OpenAPI
            // credentials or admin password and returns the SDK's collection directly.
            GetApplicationInfosRequest request = new GetApplicationInfosRequest();

            //If the user specified the functionversion to be used, set it.
            if (appConfig.SetupFunctionVersion != null)
            {
                request.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }

            //Cert file Path setting 
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
            {
                // The certificate file is set only for a non-empty path, as in the other static
                // requests.
                request.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;
            }

            // The protocol is set last but still before Send, which is all the order requires.
            request.ClientProtocol.SslProtocolType = SslProtocolType.TLSv1;

            //Execution request and retrieval response.
            return request.Send(ipAddress);
        }

        /// <summary>
        /// Determines whether [is application registered] [the specified ip address].
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="appConfig">The application configuration.</param>
        /// <returns>
        ///   <c>true</c> if [is application registered] [the specified ip address]; otherwise, <c>false</c>.
        /// </returns>
        public static bool AppIsRegistered(string ipAddress, AppConfig appConfig)
        {
            //for storing the fetched application list
            ApplicationInfoCollection appList = new ApplicationInfoCollection();

            // Any exception while fetching or walking the list is written to the console and ends
            // as false, the same answer as "not registered".
            try
            {
                //get the App List
                appList = GetApplicationList(ipAddress, appConfig);

                if (appList.Count >= 0)
                {
                    // Names are compared with string ==, which is ordinal and case-sensitive. The
                    // first exact match returns true at once.
                    foreach (ApplicationInfo appInfo in appList)
                    {
                        if (appInfo.Name == appConfig.Name)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Gets the application details.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="appConfig">The application configuration.</param>
        /// <param name="appNo">The application no.</param>
        /// <returns></returns>
        public static ApplicationSettingInfo GetApplicationDetails(string ipAddress, string adminPassword, AppConfig appConfig, int appNo)
        {
            //Create "Get applicaton" request
            GetApplicationRequest reqAppInfo = new GetApplicationRequest();
            // The application is identified by both the configured ID and the caller's number. The
            // SDK's result is returned without any status wrapper.
            reqAppInfo.ApplicationID = appConfig.ID;
            reqAppInfo.ApplicationNo = appNo;

            //If the user specified the functionversion to be used, set it.
            if (appConfig.SetupFunctionVersion != null)
            {
                reqAppInfo.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                reqAppInfo.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }

            //Cert file Path setting 
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
            {
                reqAppInfo.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;
            }

            // Every optional setting is applied before Send, because Send uses the ClientProtocol
            // as it stands at that moment.
            reqAppInfo.ClientProtocol.SslProtocolType = SslProtocolType.TLSv1;

            //Execution request and retrieval response.
            return reqAppInfo.Send(ipAddress);
        }

        /// <summary>
        /// Deletes the application.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="appConfig">The application configuration.</param>
        /// <param name="appNo">The application no.</param>
        /// <param name="errorInfo">The error information.</param>
        /// <returns></returns>
        public static string DeleteApplication(string ipAddress, string adminPassword, AppConfig appConfig, int appNo, out string errorInfo)
        {
            //Create "Get applicaton" request
            DeleteApplicationRequest reqAppInfo = new DeleteApplicationRequest();
            // appInfo starts empty and errorInfo is always assigned, so callers can read both
            // whatever Send returns.
            string appInfo = string.Empty;
            errorInfo = string.Empty;
            reqAppInfo.ApplicationNo = appNo;

            //If the user specified the functionversion to be used, set it.
            if (appConfig.SetupFunctionVersion != null)
            {
                reqAppInfo.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                reqAppInfo.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }

            //Cert file Path setting 
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
            {
                reqAppInfo.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;
            }

            reqAppInfo.ClientProtocol.SslProtocolType = SslProtocolType.TLSv1;

            //Execution request and retrieval response.
            appInfo = reqAppInfo.Send(ipAddress, adminPassword);

            //For Failure cases, append Nack error to error Info
            if (string.IsNullOrEmpty(appInfo))
            {
                // An empty or null result from Send is treated as failure. errorInfo then becomes
                // "code : description" from the Nack error, for example "E1 : text".
                errorInfo = string.Format("{0} : {1}", reqAppInfo.NackError.ErrorCode, reqAppInfo.NackError.Description);
            }

            return appInfo;
        }

        /// <summary>
        /// Sets the icon.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="appConfig">The application configuration.</param>
        /// <param name="request">The request.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public static bool SetIcon(string ipAddress, string adminPassword, AppConfig appConfig, SetApplicationLogoIconRequest request, string filePath)
        {
            //If the user specified the functionversion to be used, set it.
            if (appConfig.SetupFunctionVersion != null)
            {
                // The caller's request object is modified in place: its version, certificate and
                // protocol are overwritten before sending.
                request.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }

            //Cert file Path setting 
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
            {
                request.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;
            }

            //Stream for Request Body
            MemoryStream requestBody = new MemoryStream();

            // The file is read in full into memory before sending, and the file handle is closed
            // before Send.
            using (FileStream iconFile = File.OpenRead(filePath))
            {
                // SetLength sizes the buffer to the file length and GetBuffer exposes that buffer,
                // so the bytes are read straight into it. The position stays 0 for Send to read
                // from the start.
                requestBody.SetLength(iconFile.Length);
                iconFile.Read(requestBody.GetBuffer(), 0, (int)iconFile.Length);
            }

            request.ClientProtocol.SslProtocolType = SslProtocolType.TLSv1;

            //Execution request and retrieval response.
            return request.Send(ipAddress, adminPassword, requestBody);
        }

        /// <summary>
        /// Reboots the MFP.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="adminPassword">The admin password.</param>
        /// <param name="appConfig">The application configuration.</param>
        /// <returns></returns>
        public static bool RebootMFP(string ipAddress, string adminPassword, AppConfig appConfig)
        {
            //Generate Setup Reboot request and specify the function version and specify the certification file
            RebootRequest reqReboot = new RebootRequest();

            // Unlike the other static methods, the version comes from AppFunctionVersion and is
            // applied with no null check. A config without it throws a NullReferenceException to
            // the caller.
            reqReboot.ClientProtocol.FunctionVersion.Major = appConfig.AppFunctionVersion.Major;

            reqReboot.ClientProtocol.FunctionVersion.Minor = appConfig.AppFunctionVersion.Minor;

            reqReboot.ClientProtocol.SslProtocolType = SslProtocolType.TLSv1;

            reqReboot.ApplicationID = appConfig.ID;
            // The reboot is sent with the configured application ID and application number 0.
            reqReboot.ApplicationNo = 0;

            //Execution request and retrieval response.

            //return true if the request option is sent to the appliance successfully
            return reqReboot.Send(ipAddress, adminPassword);
        }
        #endregion

        #region -Private Methods

        /// <summary>
        /// Starts the listening common event.
        /// </summary>
        public void StartListeningCommonEvent()
        {
            // Event handlers are attached only when the manager is first created. Calling Start
            // again therefore restarts reception without doubling notifications.
            try
            {
                //create manager object
                if (this.mAdvertiseByeByeManager == null)
                {
                    this.mAdvertiseByeByeManager = new AdvertiseByeByeManager();

                    this.mAdvertiseByeByeManager.EventAdvertise += this.OnEventAdvertise;
                    this.mAdvertiseByeByeManager.EventByeBye += this.OnEventByeBye;
                }

                // Device announcements then reach OnEventAdvertise and OnEventByeBye, which raise
                // MfpPowerStausChangedNotify.
                this.mAdvertiseByeByeManager.StartReceiveEventControl();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Stops the listening common event.
        /// </summary>
        public void StopListeningCommonEvent()
        {
            try
            {
                // Requires a previous StartListeningCommonEvent, because the manager is created
                // only there.
                this.mAdvertiseByeByeManager.StopReceiveEventControl();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Called when [event advertise].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="AdvertiseEventArgs"/> instance containing the event data.</param>
        private void OnEventAdvertise(object sender, AdvertiseEventArgs e)
        {
            // An advertise announcement is reported as power on (true) for the device's IP
            // address.
            MfpPowerChangedNotifyEventArgs mfpPowerStatus = new MfpPowerChangedNotifyEventArgs();
            mfpPowerStatus.PowerStatus = true;
            mfpPowerStatus.IPAddress = e.SearchDeviceInfo.IPAddress;
            this.MfpPowerStausChangedNotify?.Invoke(this, mfpPowerStatus);
        }

        /// <summary>
        /// Called when [event bye bye].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ByeByeEventArgs"/> instance containing the event data.</param>
        private void OnEventByeBye(object sender, ByeByeEventArgs e)
        {
            // A bye-bye announcement is reported as power off (false) for the device's IP address.
            MfpPowerChangedNotifyEventArgs mfpPowerStatus = new MfpPowerChangedNotifyEventArgs();
            mfpPowerStatus.PowerStatus = false;
            mfpPowerStatus.IPAddress = e.SearchDeviceInfo.IPAddress;
            this.MfpPowerStausChangedNotify?.Invoke(this, mfpPowerStatus);
        }

        /// <summary>
        /// Sets the setup function version.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        private SetupFunctionVersionType SetSetupFunctionVersion(ApplicationType type, string version)
        {
            // Maps a service type and its version to the setup function version the device must
            // offer. Each table returns Ver4_0 for an unlisted version, and an untabled service
            // type returns Auto.
            switch (type)
            {
                case ApplicationType.PullPrintBrowser:
                    switch (version)
                    {
                        case "1.0": return SetupFunctionVersionType.Ver2_0;
                        case "1.1": return SetupFunctionVersionType.Ver2_1;
                        case "3.5": return SetupFunctionVersionType.Ver3_5;
                        // Service version "3.6" maps to setup 3.7, not 3.6, and the same holds in
                        // the other browser and scan tables.
                        case "3.6": return SetupFunctionVersionType.Ver3_7;
                        case "4.0": return SetupFunctionVersionType.Ver4_0;
                        case "4.1": return SetupFunctionVersionType.Ver4_0;
                        case "4.5": return SetupFunctionVersionType.Ver4_0;
                        case "4.8": return SetupFunctionVersionType.Ver4_0;
                        case "4.9": return SetupFunctionVersionType.Ver4_0;
                        default: return SetupFunctionVersionType.Ver4_0;
                    }

                case ApplicationType.ScanBrowser:
                    switch (version)
                    {
                        case "1.0": return SetupFunctionVersionType.Ver2_0;
                        case "1.1": return SetupFunctionVersionType.Ver2_1;
                        case "3.5": return SetupFunctionVersionType.Ver3_5;
                        case "3.6": return SetupFunctionVersionType.Ver3_7;
                        // For ScanBrowser, "3.7" maps to setup Ver3_8, and "4.1" through "4.9" map
                        // to their matching setup versions. PullPrintBrowser instead sends
                        // everything from "4.0" to Ver4_0.
                        case "3.7": return SetupFunctionVersionType.Ver3_8;
                        case "4.0": return SetupFunctionVersionType.Ver4_0;
                        case "4.1": return SetupFunctionVersionType.Ver4_1;
                        case "4.5": return SetupFunctionVersionType.Ver4_5;
                        case "4.7": return SetupFunctionVersionType.Ver4_7;
                        case "4.8": return SetupFunctionVersionType.Ver4_8;
                        case "4.9": return SetupFunctionVersionType.Ver4_9;
                        default: return SetupFunctionVersionType.Ver4_0;
                    }

                case ApplicationType.ScanTypeD:
                    switch (version)
                    {
                        // The Type-D and Type-S tables start their service versions at "3.0" and
                        // "3.1", which map to setup 2.0 and 2.1.
                        case "3.0": return SetupFunctionVersionType.Ver2_0;
                        case "3.1": return SetupFunctionVersionType.Ver2_1;
                        case "3.5": return SetupFunctionVersionType.Ver3_5;
                        case "3.6": return SetupFunctionVersionType.Ver3_7;
                        case "3.7": return SetupFunctionVersionType.Ver3_8;
                        case "4.0": return SetupFunctionVersionType.Ver4_0;
                        case "4.5": return SetupFunctionVersionType.Ver4_0;
                        case "4.6": return SetupFunctionVersionType.Ver4_0;
                        case "4.8": return SetupFunctionVersionType.Ver4_0;
                        case "4.9": return SetupFunctionVersionType.Ver4_0;
                        default: return SetupFunctionVersionType.Ver4_0;
                    }

                case ApplicationType.ScanTypeS:
                    switch (version)
                    {
                        case "3.0": return SetupFunctionVersionType.Ver2_0;
                        case "3.1": return SetupFunctionVersionType.Ver2_1;
                        case "3.5": return SetupFunctionVersionType.Ver3_5;
                        case "3.6": return SetupFunctionVersionType.Ver3_7;
                        case "3.7": return SetupFunctionVersionType.Ver3_8;
                        case "4.0": return SetupFunctionVersionType.Ver4_0;
                        // For ScanTypeS, only "4.9" reaches beyond Ver4_0; every other 4.x falls
                        // to the default Ver4_0.
                        case "4.9": return SetupFunctionVersionType.Ver4_9;
                        default: return SetupFunctionVersionType.Ver4_0;
                    }

                case ApplicationType.Setup:
                    switch (version)
                    {
                        // The Setup service is mapped one to one, from "2.0" to Ver2_0 up to "4.9"
                        // to Ver4_9.
                        case "2.0": return SetupFunctionVersionType.Ver2_0;
                        case "2.1": return SetupFunctionVersionType.Ver2_1;
                        case "3.5": return SetupFunctionVersionType.Ver3_5;
                        case "3.6": return SetupFunctionVersionType.Ver3_6;
                        case "3.7": return SetupFunctionVersionType.Ver3_7;
                        case "3.8": return SetupFunctionVersionType.Ver3_8;
                        case "4.0": return SetupFunctionVersionType.Ver4_0;
                        case "4.1": return SetupFunctionVersionType.Ver4_1;
                        case "4.2": return SetupFunctionVersionType.Ver4_2;
                        case "4.5": return SetupFunctionVersionType.Ver4_5;
                        case "4.6": return SetupFunctionVersionType.Ver4_6;
                        case "4.7": return SetupFunctionVersionType.Ver4_7;
                        case "4.8": return SetupFunctionVersionType.Ver4_8;
                        case "4.9": return SetupFunctionVersionType.Ver4_9;
                        default: return SetupFunctionVersionType.Ver4_0;
                    }

                default:
                    // Auto makes the search accept any setup function entry, and
                    // SetupFunctionVersion then reports "0".
                    return SetupFunctionVersionType.Auto;
            }
        }

        /// <summary>
        /// To the name of the error string.
        /// </summary>
        /// <param name="statusErrorInfo">The status error information.</param>
        /// <returns></returns>
        public string ToErrorString(KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.StatusInfoNS.StatusErrorInfo[] statusErrorInfo)
        {
            // Builds one message from all error entries: the header "  Failure. ", a line break,
            // then one line per entry with no separator between entries. An empty array yields
            // only the header.
            StringBuilder resBuilder = new StringBuilder("  Failure. ");
            resBuilder.Append(Environment.NewLine);
            foreach (KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.StatusInfoNS.StatusErrorInfo errorInfo in statusErrorInfo)
            {
                // For example, a Nack entry with ProcessName "Login", code "E1" and description
                // "denied" appends "   MFP returned Nack Response in Login. E1:denied".
                if (errorInfo.StatusID == "1")
                {
                    resBuilder.Append(string.Format("   MFP returned Nack Response in {0}. {1}:{2}", errorInfo.ProcessName, errorInfo.Result.ErrorInfo.Code, errorInfo.Result.ErrorInfo.Description));
                }
                else
                {
                    // Fault entries take their details and description from Fault.detail.Result
                    // instead of Result.ErrorInfo.
                    resBuilder.Append(string.Format("   MFP returned Fault Response in {0}. {1}:{2}", errorInfo.ProcessName, errorInfo.Fault.detail.Result.ErrorDetails, errorInfo.Fault.detail.Result.ErrorDescription));
                }
            }

            return resBuilder.ToString();
        }

        /// <summary>
        /// To the name of the application type string.
        /// </summary>
        /// <param name="applicationType">Type of the application.</param>
        /// <returns></returns>
        public static string ToApplicationTypeString(string applicationType)
        {
            // Turns the numeric text of an application type into a display name. For example, "6"
            // gives "Setup", and any unlisted code gives null, so callers must handle null.
            switch (applicationType)
            {
                case "1": return "Scan Type-D";
                case "2": return "Scan Type-S";
                case "3": return "PullPrint";
                case "4": return "JobManagement";
                case "5": return "Authentication";
                case "6": return "Setup";
                case "7": return "Authentication Browser";
                case "8": return "Scan Browser";
                case "9": return "PullPrint Browser";
                case "10": return "ScreenSaver";
                case "11": return "BrowserLauncher";
                case "12": return "BrowserGeneral";
                case "200": return "OtherA";
                default: return null;
            }
        } 
        #endregion
    }
}
