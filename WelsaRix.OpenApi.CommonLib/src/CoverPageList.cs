using System.Collections.Generic;

namespace WelsaRix.OpenApi.CommonLib
{
    /// <summary>
    /// Static List of Cover pages
    /// </summary>
    public static class CoverPageList
    {
        /// <summary>
        /// List of Cover Pages
        /// </summary>
        public static List<AttachDoc> CoverPages { get; set; }
    }
}
