/*
 * Edits the fax options of the FxObject held in Session["faxObj"]. The first load copies its
 * values into the form, and Save trims the text fields, writes them back to the object and returns
 * to Default.aspx. Both handlers use that object without a null check, so it must already be in
 * Session.
 */
using System;
using System.Web.UI;
using WelsaRix.OpenApi.CommonLib;

namespace WelsaRix.OpenApi.Web
{
    public partial class fxFaxOption : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                FxObject fxObj = Session["faxObj"] as FxObject;
                this.TextBoxBillingCode.Text = fxObj.BillingCode;
                this.TextBoxSchedule.Text = fxObj.MessageSchedule;
                this.TextBoxTracking.Text = fxObj.MessageTracking;
                this.TextBoxEmailNotify.Text = fxObj.MessageEmailNotify;
                this.CheckBoxNotifyOnSuccess.Checked = fxObj.NotifyOnSucess;
                this.CheckBoxNotifyOnFail.Checked = fxObj.NotifyOnFail;
            }
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            FxObject fxObj = Session["faxObj"] as FxObject;
            // Trim removes surrounding spaces, so an all-blank entry is saved as an empty string.
            fxObj.BillingCode = this.TextBoxBillingCode.Text.Trim();
            fxObj.MessageSchedule = this.TextBoxSchedule.Text.Trim();
            fxObj.MessageTracking = this.TextBoxTracking.Text.Trim();
            fxObj.MessageEmailNotify = this.TextBoxEmailNotify.Text.Trim();
            fxObj.NotifyOnSucess = this.CheckBoxNotifyOnSuccess.Checked;
            fxObj.NotifyOnFail = this.CheckBoxNotifyOnFail.Checked;
            Session["faxObj"] = fxObj;
            Response.Redirect("Default.aspx");
        }

        /// <summary>
        /// Leaves without saving: nothing typed on the form reaches the object.
        /// </summary>
        protected void ButtonBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("Default.aspx");
        }
    }
}
