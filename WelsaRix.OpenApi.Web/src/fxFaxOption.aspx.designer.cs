namespace WelsaRix.OpenApi.Web
{
    public partial class fxFaxOption
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Literal activeStyleSheet;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label LabelTitle;
        protected global::System.Web.UI.WebControls.Button ButtonBack;
        protected global::System.Web.UI.WebControls.Button ButtonSave;
        protected global::System.Web.UI.WebControls.Label LabelBillingCode;
        protected global::System.Web.UI.WebControls.TextBox TextBoxBillingCode;
        protected global::System.Web.UI.WebControls.Label LabelSchedule;
        protected global::System.Web.UI.WebControls.TextBox TextBoxSchedule;
        protected global::System.Web.UI.WebControls.Label LabelTracking;
        protected global::System.Web.UI.WebControls.TextBox TextBoxTracking;
        protected global::System.Web.UI.WebControls.Label LabelEmailNotify;
        protected global::System.Web.UI.WebControls.TextBox TextBoxEmailNotify;
        protected global::System.Web.UI.WebControls.CheckBox CheckBoxNotifyOnSuccess;
        protected global::System.Web.UI.WebControls.CheckBox CheckBoxNotifyOnFail;
    }
}
