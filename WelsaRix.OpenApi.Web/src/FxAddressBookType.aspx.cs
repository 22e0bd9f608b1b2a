using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Linq;
using WelsaRix.OpenApi.CommonLib;
using System.Collections;
using System.Collections.Generic;

namespace WelsaRix.OpenApi.Web
{ 
public partial class FxAddressBookType : System.Web.UI.Page
{
    #region Fields
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Login));
    private DataTable addressBooks = new DataTable();
    private bool exchangeEnable = false;
    private List<FxRecipient> sendRecipients = new List<FxRecipient>();
    private string userId = string.Empty;
    private string recipientCap = "Recipient";
    #endregion

    #region Protected Page Load
    /// <summary>
    /// 		Handles the Load event to the Page control.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        userId = (string)Session["SenderUID"];

        // On every postback the counter button is re-synced with the session list, because its
        // text and visibility are not set elsewhere on postback.
        if (IsPostBack) // After post back to the page
        {
            // Checked if need to enabled button (display counter) for recipients
            if (Session["Recipients"] == null)
            {
                ButtonViewRecp.Visible = false;
            }
            else
            {
                ButtonViewRecp.Visible = true;

                if ((Session["Recipients"] as List<FxRecipient>).Count > 0)
                {
                    int counter = (Session["Recipients"] as List<FxRecipient>).Count;
                    ButtonViewRecp.Text = string.Format("{0} ({1})", recipientCap, counter.ToString());
                }
                else
                {
                    ButtonViewRecp.Visible = false;
                }
            }
        }

        if (!this.IsPostBack)
        {
            // The checked-ID list is created once per session, on first load, so selections
            // survive page changes and later visits.
            if (Session["CHECKED_ITEMS"] == null)
            {
                Session["CHECKED_ITEMS"] = new ArrayList();
            }

            ImgButtonManualEntry.Visible = true;
            ImgButtonWelsarixAddr.Visible = false;
            ButtonSave.Visible = false;
            
            //Display View Recip button
            if (Session["Recipients"] == null || (Session["Recipients"] as List<FxRecipient>).Count == 0)
            {
                ButtonViewRecp.Visible = false;
            }
            else
            {
                ButtonViewRecp.Visible = true;

                if ((Session["Recipients"] as List<FxRecipient>).Count > 0)
                {
                    int counter = (Session["Recipients"] as List<FxRecipient>).Count;
                    ButtonViewRecp.Text = string.Format("{0} ({1})", recipientCap, counter.ToString());
                }
                else
                {
                    ButtonViewRecp.Visible = false;
                }
            }

            // Load address type configuration
            LoadAddressTypeConfig();
            
            //radio button selection
            if (RadioBtnAddressBookType.SelectedIndex == 0)
            {
                LoadWelsaRixAddrBook();

                // The grid is bound only when there are rows. LoadWelsaRixAddrBook always supplies
                // two, so this holds on first load.
                if (addressBooks.Rows.Count > 0)
                {
                    GridView1.DataSource = addressBooks;
                    GridView1.DataBind();

                    // DataBindGrid rebinds from session, then checkboxes are restored.
                    // RePopulateValues must follow a bind, because binding recreates the rows
                    // unchecked.
                    DataBindGrid();
                    RePopulateValues();

                    RefreshPageNumber();
                }
            }
        }
    }
    #endregion

    #region WelsaRix Address Click Event
    /// <summary>
    /// 		Handles the Click event to the ImgButton address book control.
    /// </summary>
    protected void ImgButtonWelsarixAddress_Click(object sender, ImageClickEventArgs e)
    {
        // Clearing the search text means switching back to the book view shows the full list.
        this.TextBoxSearch.Text = string.Empty;
        this.LoadWelsaRixAddrBook();
        this.DataBindGrid();
        this.RePopulateValues();
        this.RefreshPageNumber();

        this.TextBoxSearch.Visible = true;
        this.ImgButtonSearch.Visible = true;
        this.LabelSearch.Visible = true;
        this.ImgButtonManualEntry.Visible = true;
        this.ImgButtonWelsarixAddr.Visible = false;
        this.LabelPage.Visible = true;
        this.GridView1.Visible = true;
        this.PanelManualEntry.Visible = false;
        this.LabelTitle.Text = "WelsaRix Address Book";
    }
    #endregion

    #region Manual Entry Click Event
    /// <summary>
    /// 		Handles the Click event to the ImgButton manual entry control.
    /// </summary>
    protected void ImgButtonManualEntry_Click(object sender, ImageClickEventArgs e)
    {
        this.ButtonSave.Visible = true;
        // The grid is rebound before it is hidden, so the checkbox state stays current for a later
        // switch back.
        this.DataBindGrid();
        this.RePopulateValues();

        this.LabelPage.Visible = false;
        this.TextBoxSearch.Visible = false;
        this.ImgButtonSearch.Visible = false;
        this.LabelSearch.Visible = false;
        this.ImgButtonManualEntry.Visible = false;
        this.ImgButtonWelsarixAddr.Visible = true;
        this.GridView1.Visible = false;
        this.PanelManualEntry.Visible = true;
        this.LabelTitle.Text = "Manual Address Entry";
    }
    #endregion

    #region Search
    /// <summary>
    /// 		Handles the Click event to the ImgButton search control.
    /// </summary>
    protected void ImgButtonSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.PanelManualEntry.Visible = false;
        // The grid is reset to the first page before it is bound for a search, and the label below
        // is written with page 1 to match.
        this.GridView1.PageIndex = 0;
        this.LoadWelsaRixAddrBook();
        this.DataBindGrid();
        this.RePopulateValues();
        this.RefreshPageNumber();

        string pageCap = "Current Page";

        if (this.GetGlobalResourceObject("OSAStrings", "frmInboxCurrentPage") != null)
        {
            // A resource string, when present, replaces the default English caption.
            pageCap = this.GetGlobalResourceObject("OSAStrings", "frmInboxCurrentPage").ToString();
        }

        // The format puts the caption first: {2} is the caption, {0} the page, {1} the count, for
        // example "Current Page: 1/3".
        this.LabelPage.Text = string.Format("{2}: {0}/{1}", 1, this.GridView1.PageCount, pageCap);
    }
    #endregion


    #region Select Recipients Click Event
    /// <summary>
    /// 		Handles the Click event to the view Select Recipients control.
    /// </summary>
    protected void ButtonViewRecp_Click(object sender, EventArgs e)
    {
        Response.Redirect("FxSelectedRecp.aspx");
    }
    #endregion

    #region Back to Main page
    /// <summary>
    /// 		Handles the Click event to the view Button Back control.
    /// </summary>
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Passing false lets the page finish its lifecycle instead of ending the response at once,
        // unlike the redirects in ButtonViewRecp_Click and ButtonSave_Click.
        Response.Redirect("Default.aspx", false);
    }
    #endregion

    #region Add manual recipient
    /// <summary>
    /// Handles the Click event to the Button AddManualRecipient control.
    /// </summary>
    protected void ButtonAddManualRecipient_Click(object sender, EventArgs e)
    {
        this.GridView1.Visible = false;
        AddManualRecipient();
    }
    #endregion


    /// <summary>
    ///  Event handler that is raised when the Gridview page index has changed.
    /// </summary>
    protected void GridView1_PageIndexChanged(object sender, System.EventArgs e)
    {
        DataBindGrid();
        RePopulateValues();
        RefreshPageNumber();
    }

    /// <summary>
    ///  Event handler that is raised when Gridview pager item is clicked.
    /// </summary>
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // A negative page index from the pager is ignored, and the grid stays on its current page.
        if (e.NewPageIndex >= 0)
        {
            GridView1.PageIndex = e.NewPageIndex;
        }
    }

    private void RefreshPageNumber()
    {
        string pageCap = "Current Page";

        if (this.GetGlobalResourceObject("OSAStrings", "frmInboxCurrentPage") != null)
        {
            pageCap = this.GetGlobalResourceObject("OSAStrings", "frmInboxCurrentPage").ToString();
        }

        // With zero pages the label is hidden, and its text shows a total of 1 instead of 0 so it
        // never reads "1/0".
        if (GridView1.PageCount == 0)
        {
            this.LabelPage.Visible = false;
            // PageIndex is 0-based, so +1 shows page 1 for index 0.
            this.LabelPage.Text = string.Format("{2}: {0}/{1}", GridView1.PageIndex + 1, 1, pageCap);
        }
        else
        {
            this.LabelPage.Visible = true;
            this.LabelPage.Text = string.Format("{2}: {0}/{1}", GridView1.PageIndex + 1, GridView1.PageCount, pageCap);
        }
    }

    /// <summary>
    /// To databind the gridview
    /// </summary>
    private void DataBindGrid()
    {
        // The grid is always bound from the session copy, so paging and postbacks reuse the table
        // saved by LoadWelsaRixAddrBook without rebuilding it.
        addressBooks = Session["AddressBooks"] as DataTable;

        GridView1.DataSource = addressBooks;
        GridView1.DataBind();
    }

    /// <summary>
    /// Re populate gridview if "Select" checkbox checked
    /// </summary>
    private void RePopulateValues()
    {
        ArrayList checkedItem;

        if (Session["CHECKED_ITEMS"] != null)
        {
            checkedItem = Session["CHECKED_ITEMS"] as ArrayList;
                    
            if (checkedItem != null && checkedItem.Count > 0)
            {
                foreach (GridViewRow row in GridView1.Rows)
                {
                    // CHECKED_ITEMS is searched with ArrayList.Contains, which uses Equals. The
                    // key is turned into a string so it matches stored string IDs; a stored
                    // non-string value would never match.
                    string index = GridView1.DataKeys[row.RowIndex].Value.ToString();
                    
                    if (checkedItem.Contains(index))
                    {
                        CheckBox myCheckBox = (CheckBox)row.FindControl("CheckBoxSel");
                        myCheckBox.Checked = true;
                    }
                }
            }
        }


    }

    /// <summary>
    /// Load Selected Address Book
    /// </summary>
    private void LoadWelsaRixAddrBook()
    {
        try
        {
            // The table is rebuilt on every call with exactly two fixed rows, Personal and Domain,
            // so the grid always lists both book types.
            DataTable dt = new DataTable("AddressBook");

            dt.Columns.Add("AddressBookType", typeof(string));
            dt.Columns.Add("AddressBookTypeName", typeof(string));

            dt.Rows.Add("Personal", "My Address Books");
            dt.Rows.Add("Domain", "Domain Address Books");

            addressBooks.Clear();
            addressBooks = dt;

            // Storing the table in session is what lets DataBindGrid rebind it on later postbacks.
            Session["AddressBooks"] = addressBooks;
            LabelTitle.Text = "WelsaRix Address Book";
        }
        catch (Exception ex)
        {
            log.ErrorFormat("[LoadWelsaRixAddrBook] - {0}", ex.Message);
            throw ex;
        }
    }


    /// <summary>
    /// Load the address type options
    /// </summary>
    private int LoadAddressTypeConfig()
    {
        RadioBtnAddressBookType.Items.Clear();

        // exchangeEnable starts false and is not assigned anywhere here, so only the two-option
        // branch runs. The return value is not used by Page_Load.
        if (exchangeEnable)
        {
            RadioBtnAddressBookType.Items.Add("Welsarix Address");
            RadioBtnAddressBookType.Items.Add("Manual Entry");
            RadioBtnAddressBookType.Items.Add("Exchange Address Book");

            RadioBtnAddressBookType.SelectedIndex = 0;
            PanelManualEntry.Visible = false;
            return 0;
        }
        else
        {
            RadioBtnAddressBookType.Items.Add("Welsarix Address");
            RadioBtnAddressBookType.Items.Add("Manual Entry");

            RadioBtnAddressBookType.SelectedIndex = 0;
            PanelManualEntry.Visible = false;
            return 1;
        }
    }


    /// <summary>
    /// Add manual recipient.
    /// </summary>
    private void AddManualRecipient()
    {
        // Page.IsValid reflects the validators, such as RfvFax on the fax box. A recipient is
        // added only when they pass; without a recipient list in session a new one is started.
        if (this.Page.IsValid) // Performs validation
        {
            sendRecipients = Session["Recipients"] as List<FxRecipient> ?? sendRecipients;
            FxRecipient rec = new FxRecipient();
            rec.RecipientName = TextBoxRecipientName.Text.Trim();
            rec.RecipientCompany = TextBoxCompanyName.Text.Trim();
            rec.RecipientFax = TextBoxFax.Text.Trim();

            // Hand-typed entries have no address book entry, so they carry AddressID "0" and IsRaw
            // set to true to tell them apart from book entries.
            rec.AddressID = "0";
            rec.IsRaw = true;

            sendRecipients.Add(rec);
            Session["Recipients"] = sendRecipients;

            // Reset the Fields.
            TextBoxRecipientName.Text = string.Empty;
            TextBoxCompanyName.Text = string.Empty;
            TextBoxFax.Text = string.Empty;
        }

        // This refreshes the counter button after an add. An empty or missing list hides it,
        // matching the rule in Page_Load.
        if (Session["Recipients"] != null && (Session["Recipients"] as List<FxRecipient>).Count > 0)
        {
            ButtonViewRecp.Visible = true;
            int counter = (Session["Recipients"] as List<FxRecipient>).Count;
            ButtonViewRecp.Text = string.Format("{0} ({1})", recipientCap, counter.ToString());
        }
        else
        {
            ButtonViewRecp.Visible = false;
        }
    }

    #region Check box select
    /// <summary>
    /// 		Checks whether the address ID matches the checked address ID.
    /// </summary>
    private bool IsAddressChecked(string addrID, string checkedAddrID)
    {
        // This is an exact, case-sensitive string comparison of the two IDs.
        if (addrID == checkedAddrID)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region RowData Bound
    /// <summary>
    /// 		Handles the RowDataBound event to the GridView1 control.
    /// </summary>
    protected void GridView1_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Clicking anywhere on a data row posts back a "Select$n" command for the grid. Here n
            // is the row's index within the current page, not within the whole table.
            e.Row.Attributes["onclick"] = ClientScript.GetPostBackClientHyperlink(this.GridView1, "Select$" + e.Row.RowIndex);
        }
    }
    #endregion

    #region Save 
    /// <summary>
    ///  Read the CheckedArray and Save the AddressID into Session["Recipients"]
    /// </summary>
    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        //Manual recipient saved
        if (this.PanelManualEntry.Visible)
        {
            // When the manual panel is showing, Save adds the typed recipient instead of the
            // checked book entries.
            AddManualRecipient();
        }
        else
        {
            List<FxRecipient> recipients = Session["AB"] as List<FxRecipient>;
            int cntItem = 0;
            ArrayList checkedItem = new ArrayList();

            if (Session["Recipients"] != null)
            {
                sendRecipients = Session["Recipients"] as List<FxRecipient>;
            }
            else
            {
                sendRecipients = new List<FxRecipient>();
            }

            // With no checked list in session, the saved recipients are left unchanged and the
            // user is still redirected.
            if (Session["CHECKED_ITEMS"] != null)
            {
                checkedItem = Session["CHECKED_ITEMS"] as ArrayList;
                cntItem = checkedItem.Count;

                for (int i = 0; i < cntItem; i++)
                {
                    // For every checked ID, the whole "AB" list is scanned, so the work grows as
                    // checked items times address entries.
                    foreach (FxRecipient recItem in recipients)
                    {
                        // Duplicates are matched by AddressID, compared as strings. Because
                        // sendRecipients grows inside this loop, an ID already in the list (from
                        // an earlier save or an earlier pass here) is skipped, so each checked ID
                        // is added once.
                        bool isAddrIDExists = sendRecipients.Any(recpitem => recpitem.AddressID.ToString() == checkedItem[i].ToString());
                        bool addressChecked = IsAddressChecked(recItem.AddressID.ToString(), checkedItem[i].ToString());
                        
                        if (!isAddrIDExists && addressChecked)
                        {
                            sendRecipients.Add(recItem);
                        }
                    }
                }

                // Both targets are given the same list instance, so a later change through either
                // one is seen by the other.
                Recipients.Recp = sendRecipients;
                Session["Recipients"] = sendRecipients;
            }
        }

        Response.Redirect("Default.aspx");
    }
    #endregion

    /// <summary>
    /// This returns the 1-based page number the user sees.
    /// </summary>
    private int GetPageIndex()
    {
        return GridView1.PageIndex + 1;
    }
  }
}
