namespace WelsaRix.OpenApi.Web
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Literal activeStyleSheet;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label LabelUserName;
        protected global::System.Web.UI.WebControls.TextBox TextBoxUserName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RfvUserName;
        protected global::System.Web.UI.WebControls.Label LabelPassword;
        protected global::System.Web.UI.WebControls.TextBox TextBoxPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RfvPassword;
        protected global::System.Web.UI.WebControls.Button ButtonSubmit;
        protected global::System.Web.UI.WebControls.Button btnRequestPwd;
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary;
        protected global::System.Web.UI.WebControls.Label lblError;
    }
}
