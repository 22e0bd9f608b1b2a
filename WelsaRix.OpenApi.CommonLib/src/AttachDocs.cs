using System.Collections.Generic;

namespace WelsaRix.OpenApi.CommonLib
{
    /// <summary>
    /// List of AttachDoc in Static Class Form
    /// </summary>
    public static class AttachDocs
    {
        /// <summary>
        /// List of AttachDoc
        /// </summary>
        public static List<AttachDoc> Docs { get; set; }
    }
}
