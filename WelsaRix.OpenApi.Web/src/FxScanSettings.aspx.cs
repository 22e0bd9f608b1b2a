/*
 * On the first request this page pushes the configured file type, color and resolution defaults to
 * ScanBrowserService. The start button then opens a scan job for this client using the session ID
 * and scan application number that Login stored. A successful job's ticket goes into session
 * before moving to FxFaxOut.aspx.
 */
using WelsaRix.OpenApi.Web.AppCode;
using WelsaRix.OpenApi.Web.Properties;
using System;
using System.Web.Services.Protocols;
using System.Web.UI;

namespace WelsaRix.OpenApi.Web
{
    public partial class FxScanSettings : Page
    {
        private string _faxStatus = string.Empty;
        private string _faxResult = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Settings are pushed only on the initial GET, so postbacks from the start button
            // don't resend them.
            if (!IsPostBack)
            {
                ScanBrowserService.Instance.UpdateScanSetting(
                    Properties.Settings.Default.FileType,
                    Properties.Settings.Default.ColorType,
                    Properties.Settings.Default.ResolutionType);
            }
        }

        protected void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                var duplex = rbtnDuplex.Checked;

                //start scan job from ScanBrowserService
                var jobTix = ScanBrowserService.Instance.ScanStartJob(
                    Request.UserHostAddress,
                    (string)Session["SessionID"],
                    (int)Session["ScanAppNo"],
                    "Directory__FXC",
                    duplex);

                // ScanStartJob signals failure with the literal "FAILED" rather than an exception.
                // A missing ScanAppNo in session makes the int cast throw, which the catch shows
                // in lblError.
                if (!jobTix.Equals("FAILED"))
                {
                    Session["JobTicketID"] = jobTix;
                    Response.Redirect("FxFaxOut.aspx");
                }
                else
                {
                    lblError.Text = "Unable to start scan job";
                }
            }
            catch (Exception ex)
            {
                lblError.Text = ex.Message;
            }
        }
    }
}
