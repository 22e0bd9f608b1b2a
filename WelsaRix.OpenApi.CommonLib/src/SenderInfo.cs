namespace WelsaRix.OpenApi.CommonLib
{
    /// <summary>
    /// Static Sender
    /// </summary>
    public static class SenderInfo
    {
        /// <summary>
        /// Sender Class
        /// </summary>
        public static Sender Sender { get; set; }
    }
}
