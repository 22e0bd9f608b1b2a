/*
 * Holds the settings and reported capabilities of one device, and fills them in by asking the
 * device about itself. QueryMFP sends a device description request to Address. On a success status
 * it copies the OpenAPI port and SSL flag, the product name, a display name with the vendor prefix
 * removed, and a MAC address taken from the UDN. It then walks the reported function list. For
 * each known function name it records every distinct version and the highest one, each stored as a
 * double of major plus a two-digit minor. Finally it checks the Setup version with the device and,
 * if that version is refused, falls back to the largest listed version the device accepts.
 * GetMajor and GetMinor turn those doubles back into integer parts, back the FuncVer Major and
 * Minor properties, and are used in the Setup check; QueryMFP swallows every failure, so callers
 * see defaults for anything it did not reach.
 */
using System;
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary;

namespace WelsaRix.OpenApi.CommonLib
{
    /// <summary>
    /// Describes one device; QueryMFP overwrites Port, SSL, Model, DisplayModel, MACAddress and
    /// FunctionVersion only when the device description call succeeds, otherwise the field defaults
    /// remain.
    /// </summary>
    public class MFPConfig
    {
        #region "宣告..."
        /// <summary>
        /// MFP IP Address
        /// </summary>
        public string Address;
        /// <summary>
        /// 登入設備密碼
        /// </summary>
        public string Password = "12345678";
        /// <summary>
        /// OpenAPIUsername
        /// </summary>
        public string OpenAPIUsername = string.Empty;
        /// <summary>
        /// OpenAPIPassword
        /// </summary>
        public string OpenAPIPassword = string.Empty;
        /// <summary>
        /// MFP的Model Name(Device Description -> Configuration -> DeviceConfiguration -> ProductName element)
        /// 即Device Description request中ProductName的值
        /// </summary>
        public string Model = "Unknown";
        /// <summary>
        /// MFP的Display Model(MFP Configuration Service -> User I/F Service -> User I/F Setting -> ModelName element)
        /// 即Display Model User I/F Service request中的ModelName的值
        /// </summary>
        public string DisplayModel = "Unknown";
        /// <summary>
        /// MFP的MAC Address
        /// </summary>
        public string MACAddress = "Unknown";
        /// <summary>
        /// Each FuncVer here starts at Highest 0.0 with an empty List, which is what QueryMFP sees
        /// for any function the device does not report.
        /// </summary>
        public FV FunctionVersion = new FV();
        /// <summary>
        /// These describe how the device's OpenAPI service is reached. QueryMFP finds the device by
        /// Address alone, so these defaults do not affect the description request itself.
        /// </summary>
        public bool SSL = true;
        public int Port = 50003;
        public bool Checked = false;
        /// <summary>
        /// Request Timeout :ms
        /// </summary>
        public int RequestTimeout = 30000;
        /// <summary>
        /// Default OpenAPI version numbers; QueryMFP never changes them.
        /// </summary>
        public int OpenAPIVersionMajor = 101;
        public int OpenAPIVersionMinor = 0;
        
        /// <summary>
        /// 浮點數的分隔符(.或,);浮點數格式說明:System.Single Formatting Options.Convention:x.yy。x為整數部分，yy為兩位小數。
        /// </summary>
        private static string m_Separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        /// <summary>
        /// 設備 Function Version 資訊
        /// </summary>
        public class FV
        {
            /// <summary>
            /// Each field is its own FuncVer instance, so no two functions share a List. Every one
            /// of the twelve has a matching block in QueryMFP. The blocks are keyed by the name the
            /// device reports, which can differ from the field name; for example, Scan matches
            /// "Scan to Application with JobTicket".
            /// </summary>
            public FuncVer Setup = new FuncVer(); //Setup認證類
            public FuncVer PullPrint = new FuncVer();
            public FuncVer Scan = new FuncVer();
            public FuncVer Authentication = new FuncVer();
            public FuncVer OtherA = new FuncVer();
            public FuncVer ScreenSaver = new FuncVer();
            public FuncVer BrowserLauncher = new FuncVer();
            public FuncVer AuthenticationWithBrowser = new FuncVer();
            public FuncVer ScanWithBrowser = new FuncVer();
            public FuncVer PullPrintWithBrowser = new FuncVer();
            public FuncVer JobManagement = new FuncVer();
            public FuncVer GeneralBrowser = new FuncVer();

            /// <summary>
            /// Highest is the chosen version and List holds every distinct version reported; Major
            /// and Minor are derived from Highest each time they are read.
            /// </summary>
            public class FuncVer
            {
                /// <summary>
                /// 解析度。例如：1.0; 2.0; 3.1(不能將3.10作為3.1)
                /// Held as major plus a two-digit minor: 3.1 is 3.01 and 3.10 is 3.10, so 3.10 sorts
                /// above 3.9.
                /// </summary>
                public double Highest;
                /// <summary>
                /// 設備支持的所有解析度
                /// </summary>
                public List<double> List;

                /// <summary>
                /// 對應XML的Major。例如：1.0取1; 3.1取3
                /// </summary>
                public int Major
                {
                    // Example: Highest 3.1 gives Major 3; Highest 0.0 gives 0.
                    get
                    {
                        // Nothing is cached: each read formats Highest again, so a later change to
                        // Highest, such as the Setup fallback in QueryMFP, shows in Major at once.
                        return MFPConfig.GetMajor(this.Highest);
                    }
                }
                /// <summary>
                /// 對應XML的Minor。例如：3.1小數部分取1;2.0小數部分取0
                /// </summary>
                public int Minor
                {
                    // Example: Highest 3.01 (version 3.1) gives Minor 1, 3.10 gives 10 and 2.00 gives 0.
                    get
                    {
                        // Minor is parsed from the two digits after the point, so the leading zero
                        // is dropped while 3.01 and 3.10 stay distinct as 1 and 10.
                        return MFPConfig.GetMinor(this.Highest);
                    }
                }

                /// <summary>
                /// Constructor
                /// </summary>
                public FuncVer()
                {
                    // QueryMFP tells a function's first reported version apart by List.Count being
                    // 0, not by Highest, so both fields must start in this state for the version
                    // rules to hold.
                    this.Highest = 0.0;
                    this.List = new List<double>();
                }
            }
        }
        #endregion

        #region "Constructors"
        /// <summary>
        /// Address is left null here and must be assigned before QueryMFP, which uses it both for
        /// the description request and for the MainControlManager in the Setup check.
        /// </summary>
        public MFPConfig()
        {
            //Initialize
        }

        #endregion

        #region "Methods"
        /// <summary>
        /// Query MFP to get it's attributes and populate this MFPConfig object.
        /// </summary>
        public void QueryMFP()
        {
            #region DeviceDescription
            //Query DeviceDescription Service
            DeviceDescriptionManager deviceDescriptionManagerInstance = new DeviceDescriptionManager();
            // The setting carries only the target address. The response object is created up front
            // because the manager fills it through a ref parameter.
            KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS.DeviceDescriptionSetting deviceDescriptionSetting = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS.DeviceDescriptionSetting();
            deviceDescriptionSetting.IPAddress = this.Address;
            KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.DeviceDescription deviceDescriptionResponse = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.DeviceDescription();

            // The catch at the end swallows every exception, including network errors and null
            // parts of the response, so QueryMFP never throws. Fields assigned before a failure
            // keep their new values. For example, if the UDN is missing, Port, SSL and Model are
            // already updated while MACAddress, DisplayModel and the versions keep their defaults.
            try
            {
                // Only a result status of "1" is treated as success; any other status leaves every
                // field untouched.
                if (deviceDescriptionManagerInstance.GetDeviceDescription(deviceDescriptionSetting, ref deviceDescriptionResponse).ResultStatusInfo == "1")
                {
                    #region OpenApiConfiguration
                    //OpenApi Service
                    this.Port = deviceDescriptionResponse.Configuration.OpenApiConfiguration.PortNo;
                    // Port and SSL are copied exactly as the device reports them; no range check
                    // is made on the port number.
                    this.SSL = deviceDescriptionResponse.Configuration.OpenApiConfiguration.Ssl;
                    #endregion

                    #region
                    //Model Name
                    this.Model = deviceDescriptionResponse.Configuration.DeviceConfiguration.ProductName;
                    #endregion

                    #region
                    //MAC Address
                    string[] arrUDN = deviceDescriptionResponse.device.UDN.Split(new char[] { '-' });
                    // The MAC address is taken as the last hyphen-separated part of the UDN; if
                    // the UDN has no hyphen the whole UDN is used.
                    this.MACAddress = arrUDN[arrUDN.Length - 1];
                    #endregion

                    #region
                    //Display Model
                    this.DisplayModel = this.Model; //Preset
                    // The comparison is upper-cased, so the vendor prefix is removed in any letter
                    // case, with or without the space, and the remaining text is then trimmed.
                    if (this.DisplayModel.ToUpper().StartsWith("KONICA MINOLTA"))
                    {
                        // Substring cuts the prefix length from the original-case text: 14
                        // characters for the spaced form and 13 without the space, so only the
                        // test is case-insensitive, not the kept text.
                        this.DisplayModel = this.DisplayModel.Substring("KONICA MINOLTA".Length);
                    }
                    else if (this.DisplayModel.ToUpper().StartsWith("KONICAMINOLTA"))
                    {
                        this.DisplayModel = this.DisplayModel.Substring("KONICAMINOLTA".Length);
                    }
                    // Trim runs in every case, so a product name without the prefix also loses
                    // surrounding spaces, and the space that followed the prefix is removed.
                    this.DisplayModel = this.DisplayModel.Trim();
                    #endregion

                    #region
                    // The ArraySize text decides whether the list is walked; a non-numeric value
                    // throws and is swallowed by the outer catch, which also skips the Setup
                    // negotiation below.
                    if (deviceDescriptionResponse.External != null && Int32.Parse(deviceDescriptionResponse.External.FunctionInfoList.ArraySize) > 0)
                    {
                        // Every entry is tested against all twelve names with separate ifs, and an
                        // entry matching none is ignored. The final Highest is the maximum
                        // whatever order the entries arrive in: Scan entries 2.0, 3.1 and 2.0 give
                        // List [2.00, 3.01] and Highest 3.01.
                        foreach (KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.FunctionInfo tmpFnInfo in deviceDescriptionResponse.External.FunctionInfoList.FunctionInfo)
                        {
                            #region Scan (Scan to Application with JobTicket)
                            // Each block below follows the same rule: the first version seen sets
                            // Highest, duplicates are not added to List twice, and a larger
                            // version raises Highest. A malformed version is dropped silently by
                            // the empty catch.
                            if (tmpFnInfo.FunctionName == "Scan to Application with JobTicket")
                            {
                                // The try sits inside the loop, so one entry that cannot be parsed
                                // is skipped while the remaining entries are still processed.
                                try
                                {
                                    // Major and the two-digit minor are joined as "major.minor" and
                                    // parsed with the invariant culture so the dot is always the
                                    // decimal point, e.g. 3 and 1 give 3.01, 3 and 10 give 3.10.
                                    double tmpVar = double.Parse(tmpFnInfo.FunctionVersion.Major.ToString() + "." + tmpFnInfo.FunctionVersion.Minor.ToString("00"), System.Globalization.CultureInfo.InvariantCulture);
                                    // The first version parsed for a function becomes its Highest
                                    // outright, replacing the 0.0 start value.
                                    if (this.FunctionVersion.Scan.List.Count == 0)
                                    {
                                        this.FunctionVersion.Scan.Highest = tmpVar;
                                    }
                                    // Contains compares doubles exactly; the same major and minor
                                    // always build the same text and so parse to the same double,
                                    // which makes repeated reports collapse to one entry.
                                    if (!this.FunctionVersion.Scan.List.Contains(tmpVar))
                                    {
                                        this.FunctionVersion.Scan.List.Add(tmpVar);
                                    }
                                    // Later versions only ever raise Highest, never lower it, so
                                    // Highest equals the maximum of List after each entry.
                                    if (tmpVar > this.FunctionVersion.Scan.Highest)
                                    {
                                        this.FunctionVersion.Scan.Highest = tmpVar;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion

                            #region PullPrint
                            // Same rule as the Scan block, applied to PullPrint. The name test is
                            // a whole-string, case-sensitive match, so "PullPrint with Browser" is
                            // not counted here but in its own block.
                            if (tmpFnInfo.FunctionName == "PullPrint")
                            {
                                try
                                {
                                    // Every block builds its double the same way, so versions of
                                    // different functions are encoded alike and GetMajor and
                                    // GetMinor can read any of them.
                                    double tmpVar = double.Parse(tmpFnInfo.FunctionVersion.Major.ToString() + "." + tmpFnInfo.FunctionVersion.Minor.ToString("00"), System.Globalization.CultureInfo.InvariantCulture);
                                    if (this.FunctionVersion.PullPrint.List.Count == 0)
                                    {
                                        this.FunctionVersion.PullPrint.Highest = tmpVar;
                                    }
                                    if (!this.FunctionVersion.PullPrint.List.Contains(tmpVar))
                                    {
                                        this.FunctionVersion.PullPrint.List.Add(tmpVar);
                                    }
                                    if (tmpVar > this.FunctionVersion.PullPrint.Highest)
                                    {
                                        this.FunctionVersion.PullPrint.Highest = tmpVar;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion

                            #region Authentication
                            // Whole-string equality keeps "Authentication with Browser" out of
                            // this block; that name fills AuthenticationWithBrowser instead.
                            if (tmpFnInfo.FunctionName == "Authentication")
                            {
                                try
                                {
                                    double tmpVar = double.Parse(tmpFnInfo.FunctionVersion.Major.ToString() + "." + tmpFnInfo.FunctionVersion.Minor.ToString("00"), System.Globalization.CultureInfo.InvariantCulture);
                                    if (this.FunctionVersion.Authentication.List.Count == 0)
                                    {
                                        this.FunctionVersion.Authentication.Highest = tmpVar;
                                    }
                                    if (!this.FunctionVersion.Authentication.List.Contains(tmpVar))
                                    {
                                        this.FunctionVersion.Authentication.List.Add(tmpVar);
                                    }
                                    if (tmpVar > this.FunctionVersion.Authentication.Highest)
                                    {
                                        this.FunctionVersion.Authentication.Highest = tmpVar;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion

                            #region OtherA(=ApplicationAuthentication)
                            // The device name is compared literally as "OtherA", the same text as
                            // the field name.
                            if (tmpFnInfo.FunctionName == "OtherA")
                            {
                                try
                                {
                                    double tmpVar = double.Parse(tmpFnInfo.FunctionVersion.Major.ToString() + "." + tmpFnInfo.FunctionVersion.Minor.ToString("00"), System.Globalization.CultureInfo.InvariantCulture);
                                    if (this.FunctionVersion.OtherA.List.Count == 0)
                                    {
                                        this.FunctionVersion.OtherA.Highest = tmpVar;
                                    }
                                    if (!this.FunctionVersion.OtherA.List.Contains(tmpVar))
                                    {
                                        this.FunctionVersion.OtherA.List.Add(tmpVar);
                                    }
                                    if (tmpVar > this.FunctionVersion.OtherA.Highest)
                                    {
                                        this.FunctionVersion.OtherA.Highest = tmpVar;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion

                            #region Setup
                            // The Setup values gathered here are only a starting point: the device
                            // check after the loop may replace Setup.Highest with a lower listed
                            // version.
                            if (tmpFnInfo.FunctionName == "Setup")
                            {
                                try
                                {
                                    double tmpVar = double.Parse(tmpFnInfo.FunctionVersion.Major.ToString() + "." + tmpFnInfo.FunctionVersion.Minor.ToString("00"), System.Globalization.CultureInfo.InvariantCulture);
                                    if (this.FunctionVersion.Setup.List.Count == 0)
                                    {
                                        this.FunctionVersion.Setup.Highest = tmpVar;
                                    }
                                    if (!this.FunctionVersion.Setup.List.Contains(tmpVar))
                                    {
                                        this.FunctionVersion.Setup.List.Add(tmpVar);
                                    }
                                    if (tmpVar > this.FunctionVersion.Setup.Highest)
                                    {
                                        this.FunctionVersion.Setup.Highest = tmpVar;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion

                            #region Scan (Scan to Application with Browser)
                            // This is a separate capability from the JobTicket scan above and
                            // fills ScanWithBrowser, not Scan, so the two never share a Highest.
                            if (tmpFnInfo.FunctionName == "Scan to Application with Browser")
                            {
                                try
                                {
                                    double tmpVar = double.Parse(tmpFnInfo.FunctionVersion.Major.ToString() + "." + tmpFnInfo.FunctionVersion.Minor.ToString("00"), System.Globalization.CultureInfo.InvariantCulture);
                                    if (this.FunctionVersion.ScanWithBrowser.List.Count == 0)
                                    {
                                        this.FunctionVersion.ScanWithBrowser.Highest = tmpVar;
                                    }
                                    if (!this.FunctionVersion.ScanWithBrowser.List.Contains(tmpVar))
                                    {
                                        this.FunctionVersion.ScanWithBrowser.List.Add(tmpVar);
                                    }
                                    if (tmpVar > this.FunctionVersion.ScanWithBrowser.Highest)
                                    {
                                        this.FunctionVersion.ScanWithBrowser.Highest = tmpVar;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion

                            #region PullPrintWithBrowser (PullPrint with Browser)
                            // Fills PullPrintWithBrowser independently of PullPrint; a device may
                            // report one without the other.
                            if (tmpFnInfo.FunctionName == "PullPrint with Browser")
                            {
                                try
                                {
                                    double tmpVar = double.Parse(tmpFnInfo.FunctionVersion.Major.ToString() + "." + tmpFnInfo.FunctionVersion.Minor.ToString("00"), System.Globalization.CultureInfo.InvariantCulture);
                                    if (this.FunctionVersion.PullPrintWithBrowser.List.Count == 0)
                                    {
                                        this.FunctionVersion.PullPrintWithBrowser.Highest = tmpVar;
                                    }
                                    if (!this.FunctionVersion.PullPrintWithBrowser.List.Contains(tmpVar))
                                    {
                                        this.FunctionVersion.PullPrintWithBrowser.List.Add(tmpVar);
                                    }
                                    if (tmpVar > this.FunctionVersion.PullPrintWithBrowser.Highest)
                                    {
                                        this.FunctionVersion.PullPrintWithBrowser.Highest = tmpVar;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion

                            #region AuthenticationWithBrowser (Authentication with Browser)
                            // Same encoding and rules as the other blocks; entries with this exact
                            // name never reach the plain Authentication field.
                            if (tmpFnInfo.FunctionName == "Authentication with Browser")
                            {
                                try
                                {
                                    double tmpVar = double.Parse(tmpFnInfo.FunctionVersion.Major.ToString() + "." + tmpFnInfo.FunctionVersion.Minor.ToString("00"), System.Globalization.CultureInfo.InvariantCulture);
                                    if (this.FunctionVersion.AuthenticationWithBrowser.List.Count == 0)
                                    {
                                        this.FunctionVersion.AuthenticationWithBrowser.Highest = tmpVar;
                                    }
                                    if (!this.FunctionVersion.AuthenticationWithBrowser.List.Contains(tmpVar))
                                    {
                                        this.FunctionVersion.AuthenticationWithBrowser.List.Add(tmpVar);
                                    }
                                    if (tmpVar > this.FunctionVersion.AuthenticationWithBrowser.Highest)
                                    {
                                        this.FunctionVersion.AuthenticationWithBrowser.Highest = tmpVar;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion

                            #region BrowserLauncher
                            // The reported name has a space, "Browser Launcher", unlike the field
                            // name BrowserLauncher.
                            if (tmpFnInfo.FunctionName == "Browser Launcher")
                            {
                                try
                                {
                                    double tmpVar = double.Parse(tmpFnInfo.FunctionVersion.Major.ToString() + "." + tmpFnInfo.FunctionVersion.Minor.ToString("00"), System.Globalization.CultureInfo.InvariantCulture);
                                    if (this.FunctionVersion.BrowserLauncher.List.Count == 0)
                                    {
                                        this.FunctionVersion.BrowserLauncher.Highest = tmpVar;
                                    }
                                    if (!this.FunctionVersion.BrowserLauncher.List.Contains(tmpVar))
                                    {
                                        this.FunctionVersion.BrowserLauncher.List.Add(tmpVar);
                                    }
                                    if (tmpVar > this.FunctionVersion.BrowserLauncher.Highest)
                                    {
                                        this.FunctionVersion.BrowserLauncher.Highest = tmpVar;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion

                            #region ScreenSaver
                            // Same rule as the blocks above; a device that does not report this
                            // name leaves ScreenSaver at 0.0 with an empty List.
                            if (tmpFnInfo.FunctionName == "ScreenSaver")
                            {
                                try
                                {
                                    double tmpVar = double.Parse(tmpFnInfo.FunctionVersion.Major.ToString() + "." + tmpFnInfo.FunctionVersion.Minor.ToString("00"), System.Globalization.CultureInfo.InvariantCulture);
                                    if (this.FunctionVersion.ScreenSaver.List.Count == 0)
                                    {
                                        this.FunctionVersion.ScreenSaver.Highest = tmpVar;
                                    }
                                    if (!this.FunctionVersion.ScreenSaver.List.Contains(tmpVar))
                                    {
                                        this.FunctionVersion.ScreenSaver.List.Add(tmpVar);
                                    }
                                    if (tmpVar > this.FunctionVersion.ScreenSaver.Highest)
                                    {
                                        this.FunctionVersion.ScreenSaver.Highest = tmpVar;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion

                            #region JobManagement
                            // This must match the function name exactly as the device reports it,
                            // spelling included; a different spelling would leave JobManagement at
                            // 0.0.
                            if (tmpFnInfo.FunctionName == "JobManegement")
                            {
                                // As in the other blocks, a version that cannot be formatted or
                                // parsed leaves JobManagement unchanged for this entry only.
                                try
                                {
                                    double tmpVar = double.Parse(tmpFnInfo.FunctionVersion.Major.ToString() + "." + tmpFnInfo.FunctionVersion.Minor.ToString("00"), System.Globalization.CultureInfo.InvariantCulture);
                                    if (this.FunctionVersion.JobManagement.List.Count == 0)
                                    {
                                        this.FunctionVersion.JobManagement.Highest = tmpVar;
                                    }
                                    if (!this.FunctionVersion.JobManagement.List.Contains(tmpVar))
                                    {
                                        this.FunctionVersion.JobManagement.List.Add(tmpVar);
                                    }
                                    if (tmpVar > this.FunctionVersion.JobManagement.Highest)
                                    {
                                        this.FunctionVersion.JobManagement.Highest = tmpVar;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion

                            #region GeneralBrowser
                            // The reported name here is "BrowserGeneral", not the property name
                            // GeneralBrowser.
                            if (tmpFnInfo.FunctionName == "BrowserGeneral")
                            {
                                // Versions found here fill GeneralBrowser, following the same
                                // first, distinct and highest rules.
                                try
                                {
                                    double tmpVar = double.Parse(tmpFnInfo.FunctionVersion.Major.ToString() + "." + tmpFnInfo.FunctionVersion.Minor.ToString("00"), System.Globalization.CultureInfo.InvariantCulture);
                                    if (this.FunctionVersion.GeneralBrowser.List.Count == 0)
                                    {
                                        this.FunctionVersion.GeneralBrowser.Highest = tmpVar;
                                    }
                                    if (!this.FunctionVersion.GeneralBrowser.List.Contains(tmpVar))
                                    {
                                        this.FunctionVersion.GeneralBrowser.List.Add(tmpVar);
                                    }
                                    if (tmpVar > this.FunctionVersion.GeneralBrowser.Highest)
                                    {
                                        this.FunctionVersion.GeneralBrowser.Highest = tmpVar;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion
                        }
                    }
                    #endregion

                    #region
                    // This check runs on every successful description, even when no Setup entry
                    // was reported. In that case Highest is 0.0, so version 0.0 is asked for and
                    // the empty List gives nothing to fall back to. An exception from the manager
                    // goes to the outer catch, and Setup.Highest keeps the value from the
                    // description.
                    MainControlManager mainControlManager = new MainControlManager(Address);
                    //Field 4.1.2.2 在控制面板Setup的resolution **比對功課**:若Setup不支持Supervisor取得的高解析度，則取列表中Setup支持的最高解析度
                    KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion fv = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion();
                    // The device is first asked whether it accepts the highest Setup version
                    // found; only if it refuses are the other listed versions tried.
                    fv.Major = this.FunctionVersion.Setup.Major.ToString();
                    // The minor is sent as a plain integer string, so 3.01 is sent as "1" and 3.10
                    // as "10", with no zero padding.
                    fv.Minor = this.FunctionVersion.Setup.Minor.ToString();
                    // Special and ApplicationType are set once here and stay the same for every
                    // fallback check in the loop below, where only Major and Minor change.
                    fv.Special = string.Empty;
                    // Application type "6" is passed with every Setup version check in this
                    // method.
                    fv.ApplicationType = "6";
                    // One request to the device. If it accepts the current Highest, the List is
                    // never sorted and Highest stays as found.
                    if (!mainControlManager.IsSupportedFunctionVersion(fv))
                    {
                        // The list is sorted ascending and every entry is tested, so the last
                        // accepted entry wins: Highest ends as the largest version the device
                        // accepts. If none is accepted, Highest keeps the refused value.
                        this.FunctionVersion.Setup.List.Sort();
                        // The walk includes the value just refused, which is asked about again, so
                        // this can make as many requests as the List has entries. Example: List
                        // [3.10, 2.00, 3.01] sorts to [2.00, 3.01, 3.10]; if the device accepts
                        // only 2.00 and 3.01, Highest ends as 3.01.
                        foreach (double val in this.FunctionVersion.Setup.List)
                        {
                            // Example: 3.01 gives Major "3" and Minor "1", 3.10 gives Minor "10".
                            fv.Major = GetMajor(val).ToString();
                            fv.Minor = GetMinor(val).ToString();
                            if (mainControlManager.IsSupportedFunctionVersion(fv))
                            {
                                // There is no break, so each later accepted value overwrites an
                                // earlier one. Because of the ascending sort, the last accepted
                                // value is the largest.
                                this.FunctionVersion.Setup.Highest = val;
                            }
                        }
                    }
                    #endregion
                }

            }
            catch
            {
            }
            #endregion
        }

        /// <summary>
        /// Used both by FuncVer.Major and by the Setup check. Default ToString drops trailing
        /// zeros, so 3.10 prints as "3.1"; the major part is unaffected by that.
        /// </summary>
        private static int GetMajor(double val)
        {
            // ToString uses the current culture, so the culture separator is first turned into "."
            // before splitting. Example: 2.5 under a comma culture becomes "2,5", then "2.5",
            // giving 2.
            string tmpStr = val.ToString();
            // m_Separator is read once from the culture current when the class is first used,
            // while ToString here uses the culture current at call time. The Replace only matches
            // when the two are the same.
            if (tmpStr.Contains(m_Separator))
            {
                tmpStr = tmpStr.Replace(m_Separator, ".");
            }
            string rel;
            if (tmpStr.Contains("."))
            {
                // Everything before the first point is the major: "3.01" gives "3".
                rel = tmpStr.Substring(0, tmpStr.IndexOf("."));
            }
            else
            {
                rel = tmpStr;
            }
            // A whole value such as 4.0 prints as "4" with no separator, so the whole text is the
            // major part.
            return Int32.Parse(rel);
        }

        /// <summary>
        /// The fixed "0.00" format is what keeps a trailing zero: default ToString would print 3.10
        /// as "3.1" and give minor 1. With "0.00" it prints "3.10" and gives 10, matching the
        /// two-digit encoding used in QueryMFP.
        /// </summary>
        private static int GetMinor(double val)
        {
            // Same separator normalisation as GetMajor, with two decimals, so "3,01" and "3.01" both
            // give a minor of 1 and "3.10" gives 10.
            string tmpStr = val.ToString("0.00");
            if (tmpStr.Contains(m_Separator))
            {
                tmpStr = tmpStr.Replace(m_Separator, ".");
            }
            string rel;
            if (tmpStr.Contains("."))
            {
                // Everything after the point is kept as text: "3.01" gives "01" and "2.00" gives
                // "00".
                rel = tmpStr.Substring(tmpStr.IndexOf(".") + 1);
            }
            else
            {
                // The two-decimal format always has a separator; without one the minor is 0.
                rel = "0";
            }
            // Int32.Parse drops leading zeros, so "01" becomes 1 and "00" becomes 0; this integer
            // is what FuncVer.Minor returns and what the Setup check sends as the minor.
            return Int32.Parse(rel);
        }
        #endregion
    }
}
