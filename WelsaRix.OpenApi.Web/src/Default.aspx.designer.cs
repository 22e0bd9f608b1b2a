namespace WelsaRix.OpenApi.Web
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Literal activeStyleSheet;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Label LabelTitle;
        protected global::System.Web.UI.WebControls.Button ButtonExit;
        protected global::System.Web.UI.WebControls.Button ButtonContinue;
        protected global::System.Web.UI.WebControls.Label LabelError;
        protected global::System.Web.UI.WebControls.Label LabelSenderName;
        protected global::System.Web.UI.WebControls.TextBox TextBoxSenderName;
        protected global::System.Web.UI.WebControls.Label LabelSubject;
        protected global::System.Web.UI.WebControls.TextBox TextBoxSubject;
        protected global::System.Web.UI.WebControls.ImageButton ImgButtonFaxOptions;
        protected global::System.Web.UI.WebControls.Label LabelFaxOptions;
        protected global::System.Web.UI.WebControls.ImageButton ImgButtonCoverPages;
        protected global::System.Web.UI.WebControls.Label LabelCoverPage;
        protected global::System.Web.UI.WebControls.ImageButton ImgButtonAddRecp;
        protected global::System.Web.UI.WebControls.Label LabelRecipient;
        protected global::System.Web.UI.WebControls.Label LabelSendercompany;
        protected global::System.Web.UI.WebControls.TextBox TextBoxSenderCompany;
        protected global::System.Web.UI.WebControls.Label LabelNote;
        protected global::System.Web.UI.WebControls.TextBox TextBoxNote;
        protected global::System.Web.UI.WebControls.Label LabelRecpName;
        protected global::System.Web.UI.WebControls.TextBox TextBoxRecpName;
        protected global::System.Web.UI.WebControls.CheckBox CheckBoxHold;
        protected global::System.Web.UI.WebControls.Label LabelRecpCompany;
        protected global::System.Web.UI.WebControls.TextBox TextBoxRecpComp;
        protected global::System.Web.UI.WebControls.Label LabelPriority;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListPriority;
        protected global::System.Web.UI.WebControls.Label LabelFaxNumber;
        protected global::System.Web.UI.WebControls.TextBox TextBoxFaxNumber;
        protected global::System.Web.UI.WebControls.Label LabelQFaxNote;
    }
}
