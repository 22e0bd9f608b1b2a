using System.Configuration;

namespace WelsaRix.OpenApi.Web.AppCode
{
    /// <summary>
    /// Application-wide values read from web.config.
    /// </summary>
    public static class MpWS
    {
        /// <summary>
        /// The FXC database connection string (FXCConnect).
        /// </summary>
        public static readonly string gDatabaseConnection = ConfigurationManager.ConnectionStrings["FXCConnect"].ConnectionString;
    }
}
