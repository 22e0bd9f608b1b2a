namespace WelsaRix.OpenApi.Web
{
    public partial class FxAddressBookType
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.WebControls.Literal activeStyleSheet;

        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.Image ImgWelsaRixLogo;

        protected global::System.Web.UI.WebControls.Label LabelTitle;

        protected global::System.Web.UI.WebControls.Button ButtonBack;

        protected global::System.Web.UI.WebControls.Button ButtonViewRecp;

        protected global::System.Web.UI.WebControls.ImageButton ImgButtonWelsarixAddr;

        protected global::System.Web.UI.WebControls.ImageButton ImgButtonManualEntry;

        protected global::System.Web.UI.WebControls.Label LabelSearch;

        protected global::System.Web.UI.WebControls.TextBox TextBoxSearch;

        protected global::System.Web.UI.WebControls.ImageButton ImgButtonSearch;

        protected global::System.Web.UI.WebControls.Button ButtonSave;

        protected global::System.Web.UI.WebControls.Panel PanelManualEntry;

        protected global::System.Web.UI.WebControls.Label LabelManualHeader;

        protected global::System.Web.UI.WebControls.Label LabelRecipient;

        protected global::System.Web.UI.WebControls.TextBox TextBoxRecipientName;

        protected global::System.Web.UI.WebControls.RadioButtonList RadioBtnAddressBookType;

        protected global::System.Web.UI.WebControls.ListBox ListBoxManualAddedRecp;

        protected global::System.Web.UI.WebControls.Label LabelCompanyName;

        protected global::System.Web.UI.WebControls.TextBox TextBoxCompanyName;

        protected global::System.Web.UI.WebControls.Label LabelFax;

        protected global::System.Web.UI.WebControls.TextBox TextBoxFax;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RfvFax;

        protected global::System.Web.UI.WebControls.Button ButtonAddManualRecipient;

        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

        protected global::System.Web.UI.WebControls.GridView GridView1;

        protected global::System.Web.UI.WebControls.Label LabelPage;
    }
}
