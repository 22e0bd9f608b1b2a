/*
 * Holds a sender's contact details and login values as settable strings, each starting empty
 * rather than null.
 */
namespace WelsaRix.OpenApi.CommonLib
{
   public class Sender
    {
        private string senderEmail = string.Empty;
        private string senderName = string.Empty;
        private string senderCompany = string.Empty;
        private string senderPhone = string.Empty;
        private string senderFax = string.Empty;
        private string senderUN = string.Empty;
        private string senderPwd = string.Empty;
        private string senderUid = string.Empty;

        public Sender()
        {

        }

        /// <summary>
        /// Each getter returns its backing field directly, so a property reads empty until set and
        /// reads null if null is assigned.
        /// </summary>
        public string SenderName { get => senderName; set => senderName = value; }
        public string SenderEmail { get => senderEmail; set => senderEmail = value; }
        public string SenderFax { get => senderFax; set => senderFax = value; }
        public string SenderPhone { get => senderPhone; set => senderPhone = value; }
        public string SenderCompany { get => senderCompany; set => senderCompany = value; }
        public string SenderUN { get => senderUN; set => senderUN = value; }
        public string SenderPwd { get => senderPwd; set => senderPwd = value; }
        public string SenderUid { get => senderUid; set => senderUid = value; }

    }
}
