/*
 * Holds the settings of one fax message in a single mutable object, and FxObjects exposes one
 * shared instance through a static property. Every string field starts as an empty string rather
 * than null, priority starts at 50 and the three flags start false. Obj has no initializer, so it
 * stays null until some code assigns an instance, and every reader then shares that same object.
 */
namespace WelsaRix.OpenApi.CommonLib
{
    public class FxObject
    {
        public FxObject()
        {

        }

        public string MessageFaxNumber { get => msgFaxNumber; set => msgFaxNumber = value; }
        public string MessageRecpName { get => msgRecpName; set => msgRecpName = value; }
        public string MessageRecpCompany { get => msgRecpCompany; set => msgRecpCompany = value; }

        /// <summary>
        /// Defaults to 50 through the priority field below, and no range check is applied on set.
        /// </summary>
        public int Priority { get => priority; set => priority = value; }

        public string Username { get => user; set => user = value; }
        public string Password { get => pass; set => pass = value; }
        public string AttachmentName { get => attachmentName; set => attachmentName = value; }
        public string AttachmentPath { get => attachmentPath; set => attachmentPath = value; }
        public string MessageSchedule { get => msgSchedule; set => msgSchedule = value; }
        public string BillingCode { get => billingCode; set => billingCode = value; }
        public string MessageTracking { get => msgTracking; set => msgTracking = value; }
        public string MessageSubject { get => msgSubject; set => msgSubject = value; }
        public string MessageNote { get => msgNote; set => msgNote = value; }
        public string MessageEmailNotify { get => msgEmNotify; set => msgEmNotify = value; }
        public bool IsOnHold { get => isOnHold; set => isOnHold = value; }
        /// <summary>
        /// Backed by mss, as NotifyOnFail is backed by msf; these match the mss and msf arguments
        /// of FxFax.Send.
        /// </summary>
        public bool NotifyOnSucess { get => mss; set => mss = value; }
        public bool NotifyOnFail { get => msf; set => msf = value; }

        /// <summary>
        /// Fields may sit after the properties that use them, since their initializers run at
        /// construction before any property is read.
        /// </summary>
        private string user = string.Empty;
        private string pass = string.Empty;
        private string attachmentName = string.Empty;
        private string attachmentPath = string.Empty;
        private string msgSchedule = string.Empty;
        private string billingCode = string.Empty;
        private string msgTracking = string.Empty;
        private string msgSubject = string.Empty;
        private string msgNote = string.Empty;
        private string msgEmNotify = string.Empty;
        private int priority = 50;
        private string msgFaxNumber = string.Empty;
        private string msgRecpName = string.Empty;
        private string msgRecpCompany = string.Empty;
        private bool isOnHold;
        private bool mss;
        private bool msf;
    }


    /// <summary>
    /// Static FxObject Class
    /// </summary>
    public static class FxObjects
    {
        /// <summary>
        /// FxObject
        /// </summary>
        public static FxObject Obj { get; set; }
    }
}
