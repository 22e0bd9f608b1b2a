/*
 * Shows the session's recipient list in a paged grid with a checkbox per row, and removes the
 * checked recipients. Checkbox state survives paging because, before each page change or removal,
 * the current page's rows are read into ViewState lists of absolute row indexes and address IDs.
 * RePopulateCheckBoxes restores those checks after each rebind. Remove filters the session list by
 * the stored indexes, writes the survivors back and returns to Default.aspx.
 */
using WelsaRix.OpenApi.CommonLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WelsaRix.OpenApi.Web
{
    public partial class FxSelectedRecp : Page
    {
        #region Variables & Properties
        /// <summary>
        /// Holds the bound list in DatabindGrid, and the rebuilt survivor list in btnRemove_Click.
        /// </summary>
        List<FxRecipient> selRecipients;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // After the first GET, checkbox state comes from postback and ViewState. With no
            // Recipients in session the grid stays unbound.
            if (!IsPostBack && Session["Recipients"] != null)
            {
                DatabindGrid();
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("/OAPI/FxAddressBookType.aspx");
        }

        protected void btnRemove_Click(object sender, EventArgs e)
        {
            ArrayList checkedItems = new ArrayList(); 
            if (Session["CHECKED_ITEMS"] != null)
                checkedItems = Session["CHECKED_ITEMS"] as ArrayList; 
            List<FxRecipient> recpFinal = Session["Recipients"] as List<FxRecipient>; 
            selRecipients = new List<FxRecipient>(); 
            // Folds the visible page's checks into the ViewState lists first, so they combine with
            // checks kept from other pages.
            foreach (GridViewRow gvrow in GridView1.Rows)
            {
                CheckBox chk = gvrow.FindControl("chkSelect") as CheckBox;
                // Example: PageIndex 2, PageSize 10 and RowIndex 3 give absolute index 23.
                int rowIndex = GridView1.PageIndex * GridView1.PageSize + gvrow.RowIndex; // in the whole list (Mono counts DataItemIndex per page)
                // DataKeys is indexed by the page-relative row, matching gvrow.RowIndex.
                string addressID = GridView1.DataKeys[gvrow.RowIndex].Value.ToString();
                if (chk.Checked)
                {
                    PersistRowIndex(rowIndex);
                    PersistRowContact(addressID);
                    checkedItems.Remove(addressID);
                }
                else
                {
                    RemoveRowIndex(rowIndex);
                    RemoveRowContact(addressID);
                }
            }
            //// remove the checked rows from list (typed recipients share one AddressID, so by row)
            for (int i = 0; i < recpFinal.Count; i++)
            {
                if (!SelectedContactIndex.Contains(i))
                {
                    selRecipients.Add(recpFinal[i]);
                }
            }
            //// assign revised list to session
            Session["Recipients"] = selRecipients;
            // The session already holds the reduced list, so Default.aspx sees the removal.
            Response.Redirect("Default.aspx");
        }
        protected void imgSearch_Click(object sender, ImageClickEventArgs e)
        {
        }
        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Captures the outgoing page's checks before the rows are replaced by the rebind
            // below.
            foreach (GridViewRow gvrow in GridView1.Rows)
            {
                CheckBox chk = gvrow.FindControl("chkSelect") as CheckBox; 
                int rowIndex = GridView1.PageIndex * GridView1.PageSize + gvrow.RowIndex; 
                string addressID = GridView1.DataKeys[gvrow.RowIndex].Value.ToString();
                if (chk.Checked)
                {
                    PersistRowIndex(rowIndex); 
                    PersistRowContact(addressID);
                }
                else
                {
                    RemoveRowIndex(rowIndex); 
                    RemoveRowContact(addressID);
                }
            }
            // The new page must be set before DatabindGrid so RePopulateCheckBoxes reads the right
            // PageIndex.
            GridView1.PageIndex = e.NewPageIndex; 
            DatabindGrid(); 
        }
        private void RemoveRowIndex(int p)
        {
            // Does nothing if the index was never stored. PersistRowIndex keeps values unique, so
            // one Remove clears it.
            SelectedContactIndex.Remove(p); 
        }
        private void PersistRowIndex(int p)
        {
            // Prevents duplicates when the same page is harvested more than once.
            if (!(SelectedContactIndex.Exists(i => i == p)))
            {
                SelectedContactIndex.Add(p);
            } 
        }
        private void PersistRowContact(string id)
        {
            if (!(SelectedContactItem.Exists(i => i == id)))
            {
                SelectedContactItem.Add(id);
            }
        }
        private void RemoveRowContact(string id)
        {
            SelectedContactItem.Remove(id);
        }
        /// <summary>
        /// Created lazily in ViewState, so it lasts across postbacks of this page only.
        /// </summary>
        private List<int> SelectedContactIndex
        {
            get
            {
                if (this.ViewState["SELECTED_CUSTOMER_INDEX"] == null)
                {
                    this.ViewState["SELECTED_CUSTOMER_INDEX"] = new List<int>();
                }
                return (List<int>)this.ViewState["SELECTED_CUSTOMER_INDEX"];
            }
        } 
        /// <summary>
        /// Filled alongside the indexes, but btnRemove_Click filters by SelectedContactIndex alone.
        /// </summary>
        private List<string> SelectedContactItem
        {
            get
            {
                if (this.ViewState["SELECTED_CONTACT_ITEM"] == null)
                {
                    this.ViewState["SELECTED_CONTACT_ITEM"] = new List<string>();
                } 
                return (List<string>)this.ViewState["SELECTED_CONTACT_ITEM"];
            }
        }
        /// <summary>
        /// Binds the whole list; the GridView's paging shows the current PageIndex slice.
        /// </summary>
        private void DatabindGrid()
        {
            selRecipients = Session["Recipients"] as List<FxRecipient>;
            GridView1.DataSource = selRecipients; 
            GridView1.DataBind();
            RePopulateCheckBoxes(); 
        }
        private void RePopulateCheckBoxes()
        {
            foreach (GridViewRow gvrow in GridView1.Rows)
            {
                CheckBox chk = gvrow.FindControl("chkSelect") as CheckBox;  
                // Uses the same absolute-index formula as the harvest loops, so stored indexes
                // line up.
                int rowIndex = GridView1.PageIndex * GridView1.PageSize + gvrow.RowIndex;
                if (SelectedContactIndex != null)
                    if (SelectedContactIndex.Exists(i => i == rowIndex))
                    {
                        chk.Checked = true;
                    }
            }
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                for (int i = 0; i < e.Row.Cells.Count; i++)
                {
                    switch (i)
                    {
                        case 1: break;
                        case 2: break;
                        case 3: break;
                    }
                }
            }
            else if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Clicking anywhere on a data row posts "Select$n" to the grid, raising
                // GridView1_SelectedIndexChanged. Here n is the page-relative row index.
                e.Row.Attributes["onclick"] = ClientScript.GetPostBackClientHyperlink(this.GridView1, "Select$" + e.Row.RowIndex);
            }
        }
        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Flips the row's checkbox. The new state is only recorded in ViewState at the next
            // paging or Remove.
            CheckBox chk = ((CheckBox)GridView1.SelectedRow.FindControl("chkSelect")); 
            if (chk.Checked)
            {
                chk.Checked = false;
            }
            else
            {
                chk.Checked = true;
            }
        }
    }
}
