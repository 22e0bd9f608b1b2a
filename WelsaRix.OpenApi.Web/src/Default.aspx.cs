/*
 * Code-behind for the fax composition page. It fills the form from a fax object and sender details
 * kept in session state. Before every navigation it writes the user's edits back into that same
 * session state. The options, cover-page and address-book buttons save and then redirect, so those
 * pages and the return trip see current values. Continue turns a typed fax number into one more
 * recipient, adds any chosen cover page to the attachments, and moves on to scan settings only
 * when at least one recipient exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WelsaRix.OpenApi.CommonLib;
using WelsaRix.OpenApi.Web.AppCode;
using System.Drawing;

namespace WelsaRix.OpenApi.Web
{
    public partial class Default : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            LabelError.Text = string.Empty;
            FxObject fxObj = Session["faxObj"] as FxObject;
            if (fxObj == null)
            {
                // The session ended before the sign-in did: signing in again starts a new one.
                Response.Redirect("Login.aspx?ReturnUrl=" + Server.UrlEncode(Request.Path));
            }
            // Fields are filled only on the first load; on postbacks the controls keep the typed
            // values through view state until SavePageInfo copies them back.
            if (!IsPostBack)
            {
                this.TextBoxSenderName.Text = (string)Session["SenderName"];
                this.TextBoxSenderCompany.Text = (string)Session["SenderCompany"];
                this.TextBoxFaxNumber.Text = fxObj.MessageFaxNumber;
                this.TextBoxRecpName.Text = fxObj.MessageRecpName;
                this.TextBoxRecpComp.Text = fxObj.MessageRecpCompany;
                this.TextBoxSubject.Text = fxObj.MessageSubject;
                this.TextBoxNote.Text = fxObj.MessageNote;
                this.CheckBoxHold.Checked = fxObj.IsOnHold;
                // SelectedValue must match a list item's value; Priority.ToString() mirrors the
                // Convert.ToInt32 in SavePageInfo, so a stored 2 selects the item valued "2".
                this.DropDownListPriority.SelectedValue = fxObj.Priority.ToString();
                // Shows the count of recipients gathered from the address book, for example
                // "Recipients (3)"; with none the label keeps its markup text.
                if ((Session["Recipients"] as List<FxRecipient>).Count > 0)
                {
                    this.LabelRecipient.Text = "Recipients (" + (Session["Recipients"] as List<FxRecipient>).Count.ToString() + ")";
                }
            }
        }

        protected void ImgButtonFaxOptions_Click(object sender, ImageClickEventArgs e)
        {
            SavePageInfo();
            Response.Redirect("fxFaxOption.aspx");
        }

        protected void ImgButtonCoverPages_Click(object sender, ImageClickEventArgs e)
        {
            SavePageInfo();
            Response.Redirect("fxCoverPage.aspx");
        }

        protected void ImgButtonAddRecp_Click(object sender, ImageClickEventArgs e)
        {
            SavePageInfo();
            Response.Redirect("FxAddressBookType.aspx");
        }

        protected void ButtonContinue_Click(object sender, EventArgs e)
        {
            List<FxRecipient> fxRecps = Session["Recipients"] as List<FxRecipient>;
            SavePageInfo();
            // A blank or whitespace-only fax number adds nothing, so the typed recipient is
            // optional when the address book already supplied some.
            if (!string.IsNullOrEmpty(this.TextBoxFaxNumber.Text.Trim()))
            {
                // The typed number joins the recipient list, so one address-book entry plus a
                // typed number gives a Count of 2 below.
                fxRecps.Add(new FxRecipient(this.TextBoxRecpName.Text.Trim(),
                                      this.TextBoxRecpComp.Text.Trim(),
                                      this.TextBoxFaxNumber.Text.Trim(),
                                      string.Empty, string.Empty, true));
                Session["Recipients"] = fxRecps;
            }

            if (fxRecps.Count > 0)
            {
                List<AttachDoc> attachDocs = Session["AttachDocs"] as List<AttachDoc>;

                if (Session["SelectedCP"] != null)
                {
                    attachDocs.Add(Session["SelectedCP"] as AttachDoc);
                    Session["AttachDocs"] = attachDocs;
                }

                // Passing false lets the request finish normally instead of aborting the thread,
                // as the one-argument Redirect does to end the response.
                Response.Redirect("fxScanSettings.aspx", false);
            }
            else
            {
                this.LabelError.ForeColor = Color.Red;
                this.LabelError.Text = "Please enter fax number or select recipient(s) from Address Book";
            }
        }

        protected void ButtonExit_Click(object sender, EventArgs e)
        {
            try
            {
                // This runs first because it reads the session ID and app number that RemoveAll
                // discards; if it throws, the session and sign-in stay in place and only the
                // message is shown.
                ScanBrowserService.Instance.ScanJobEnd(this.Request.UserHostAddress, (string)Session["SessionID"], (int)Session["ScanAppNo"]);

                // Clear all of the session
                Session.RemoveAll();

                // Log out from the form authentication
                System.Web.Security.FormsAuthentication.SignOut();

            }
            catch (Exception ex)
            {
                this.LabelError.Text = ex.Message;
            }
        }

        /// <summary>
        /// Called before every redirect, it writes into the same session FxObject that Page_Load
        /// reads, so the form's values survive a trip to another page and back. The note is stored
        /// untrimmed, while the other text fields are trimmed.
        /// </summary>
        protected void SavePageInfo()
        {
            FxObject fxObj = Session["faxObj"] as FxObject;
            fxObj.IsOnHold = CheckBoxHold.Checked;
            fxObj.MessageNote = this.TextBoxNote.Text;
            fxObj.MessageSubject = this.TextBoxSubject.Text.Trim();
            fxObj.MessageFaxNumber = this.TextBoxFaxNumber.Text.Trim();
            fxObj.MessageRecpName = this.TextBoxRecpName.Text.Trim();
            fxObj.MessageRecpCompany = this.TextBoxRecpComp.Text.Trim();
            fxObj.Priority = Convert.ToInt32(this.DropDownListPriority.SelectedItem.Value);
            Session["faxObj"] = fxObj;
            Session["SenderName"] = this.TextBoxSenderName.Text.Trim();
            Session["SenderCompany"] = this.TextBoxSenderCompany.Text.Trim();
        }
    }
}
