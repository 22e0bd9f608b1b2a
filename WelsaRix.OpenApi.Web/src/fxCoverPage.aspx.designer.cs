namespace WelsaRix.OpenApi.Web
{
    public partial class fxCoverPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Literal activeStyleSheet;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label LabelTitle;
        protected global::System.Web.UI.WebControls.Button ButtonBack;
        protected global::System.Web.UI.WebControls.Button ButtonSelect;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioBtnCoverPages;
    }
}
