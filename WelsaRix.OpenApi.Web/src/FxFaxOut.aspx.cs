/*
 * The last page of the fax flow. On the first load it passes the values that the other pages
 * stored in Session to ScanBrowserService.GenerateXml and shows the text that call returns.
 * Postbacks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using WelsaRix.OpenApi.CommonLib;
using WelsaRix.OpenApi.Web.AppCode;

namespace WelsaRix.OpenApi.Web
{
    public partial class FxFaxOut : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only JobTicketID is checked. Any other entry may be missing, in which case the
                // casts and the as conversions pass null on.
                if (Session["JobTicketID"] == null)
                {
                    this.LabelResult.Text = "No scan job";
                    return;
                }

                // writes the fax job XML for the scan job into FTPLocalDir
                this.LabelResult.Text = ScanBrowserService.Instance.GenerateXml(
                    (string)Session["SenderUID"],
                    Session["Recipients"] as List<FxRecipient>,
                    Session["faxObj"] as FxObject,
                    Session["SelectedCP"] as AttachDoc,
                    (string)Session["JobTicketID"],
                    (string)Session["SenderName"],
                    (string)Session["SenderCompany"]);
            }
        }
    }
}
