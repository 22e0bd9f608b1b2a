using System;

namespace WelsaRix.OpenApi.CommonLib
{
    /// <summary>
    /// Static Class with Cover Page Object 
    /// </summary>
    public static class CoverPage
    {
        /// <summary>
        /// Selected Cover Page
        /// </summary>
        public static AttachDoc SelectedCP { get; set; }
    }
}
