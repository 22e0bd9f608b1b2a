/*
 * Holds an application's connection settings: a primary and a secondary server, each with address,
 * port and SSL flag, plus a license file path, two function-version objects and a client
 * certificate path. The constructor gives every field a starting value, so none begins null.
 */
using System;

namespace WelsaRix.OpenApi.CommonLib
{
    public class AppConfig
    {
        #region "宣告..."
        public string Name;
        public string ID;
        public string PrimaryServerAddress;
        public int PrimaryServerPort;
        public bool PrimarySSL;
        public string SecondaryServerAddress;
        public int SecondaryServerPort;
        public bool SecondarySSL;
        public string SLKFile;
        public MFPConfig.FV.FuncVer AppFunctionVersion; //應用程式需要的解析度用此變數儲存
        public MFPConfig.FV.FuncVer SetupFunctionVersion; //Setup認證類;
        public string ClientCertificatePath;
        #endregion

        public AppConfig()
        {
            Name = string.Empty;
            ID = string.Empty;
            PrimaryServerAddress = string.Empty;
            // Both servers start on port 50003 with SSL enabled until a caller overwrites these
            // fields.
            PrimaryServerPort = 50003; //預設值
            PrimarySSL = true; //預設值
            SecondaryServerAddress = string.Empty;
            SecondaryServerPort = 50003; //預設值
            SecondarySSL = true; //預設值
            SLKFile = string.Empty;
            AppFunctionVersion = new MFPConfig.FV.FuncVer();
            SetupFunctionVersion = new MFPConfig.FV.FuncVer();
            // The default certificate is ClentCert.p12, appended directly to the application's
            // base directory string.
            ClientCertificatePath = System.AppDomain.CurrentDomain.BaseDirectory + "ClentCert.p12";  
        }
    
    }
}
