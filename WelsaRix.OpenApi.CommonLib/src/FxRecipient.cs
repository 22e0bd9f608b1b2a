/*
 * Holds one fax recipient's name, company, fax number, email addresses, raw flag and address ID.
 * The two filled constructors set the same six fields in the same way, and only the second also
 * sets the address ID, which otherwise keeps its default. The parameterless constructor leaves
 * every string empty and IsRaw false.
 */
namespace WelsaRix.OpenApi.CommonLib
{
    public class FxRecipient
    {

        private string recipientName = string.Empty;
        private string recipientCompany = string.Empty;
        private string recipientFax = string.Empty;
        private string recipientEmail = string.Empty;
        private string recipientNotifyEmail = string.Empty;
        private bool isRaw;
        /// <summary>
        /// Starts as the text 0 rather than empty, so a recipient built without an address ID
        /// reports 0.
        /// </summary>
        private string addressID = "0";

        /// <summary>
        /// FxRecipient Constructor
        /// </summary>
        public FxRecipient(string name, string company, string fax, string email, string notifyemail,bool israw)
        {
            this.isRaw = israw;
            this.recipientCompany = company;
            this.recipientEmail = email;
            this.recipientFax = fax;
            this.recipientNotifyEmail = notifyemail;
            this.recipientName = name;

        }

        /// <summary>
        /// Unlike the other constructors, this one replaces the 0 default, and passing null leaves
        /// AddressID null.
        /// </summary>
        public FxRecipient(string name, string company, string fax, string email, string notifyemail, bool israw,string addressID)
        {
            this.isRaw = israw;
            this.recipientCompany = company;
            this.recipientEmail = email;
            this.recipientFax = fax;
            this.recipientNotifyEmail = notifyemail;
            this.recipientName = name;
            this.addressID = addressID;
        }

        public FxRecipient()
        {

        }

        public string AddressID { get => addressID; set => addressID = value; }
        public string RecipientName { get => recipientName; set => recipientName = value; }
        public string RecipientCompany { get => recipientCompany; set => recipientCompany = value; }
        public string RecipientFax { get => recipientFax; set => recipientFax = value; }
        public string RecipientEmail { get => recipientEmail; set => recipientEmail = value; }
        public string RecipientNotifyEmail { get => recipientNotifyEmail; set => recipientNotifyEmail = value; }
        /// <summary>
        /// FxFax copies this into IsRawFax in Send and writes it as True or False in GenerateXml.
        /// </summary>
        public bool IsRaw { get => isRaw; set => isRaw = value; }
    }
}
