namespace WelsaRix.OpenApi.Web
{
    public partial class FxScanSettings
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.ImageButton btnStart;
        protected global::System.Web.UI.WebControls.RadioButton rbtnSimplex;
        protected global::System.Web.UI.WebControls.RadioButton rbtnDuplex;
        protected global::System.Web.UI.WebControls.Label lblStartScan;
        protected global::System.Web.UI.WebControls.Label lblError;
    }
}
