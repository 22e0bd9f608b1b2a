/*
 * Shares one recipient list application-wide; it stays null until assigned.
 */
using System.Collections.Generic;

namespace WelsaRix.OpenApi.CommonLib
{
    public static class Recipients
    {
        public static List<FxRecipient> Recp { get; set; }
    }
}
