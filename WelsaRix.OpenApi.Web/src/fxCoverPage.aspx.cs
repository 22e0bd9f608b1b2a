/*
 * Lets the user pick a cover page from the files in the CoverPageDir folder, stores the pick in
 * Session["SelectedCP"] and returns to Default.aspx. Every first load rescans the folder into
 * CoverPageList.CoverPages. The radio list binds to that list, and the Select handler looks its
 * chosen value up in the same list.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web.UI;
using WelsaRix.OpenApi.CommonLib;

namespace WelsaRix.OpenApi.Web
{
    public partial class fxCoverPage : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadCoverPages();
                this.RadioBtnCoverPages.DataSource = CoverPageList.CoverPages;
                this.RadioBtnCoverPages.DataBind();

                AttachDoc selectedCP = Session["SelectedCP"] as AttachDoc;
                // The earlier pick is preselected only if its ID is still offered. IDs are
                // positions in the sorted file list, so after the folder changes the same ID can
                // name a different file.
                if (selectedCP != null && this.RadioBtnCoverPages.Items.FindByValue(selectedCP.CoverPageID) != null)
                {
                    this.RadioBtnCoverPages.SelectedValue = selectedCP.CoverPageID;
                }
            }
        }

        protected void ButtonSelect_Click(object sender, EventArgs e)
        {
            if (this.RadioBtnCoverPages.SelectedItem != null)
            {
                Session["SelectedCP"] = CoverPageList.CoverPages.FirstOrDefault(
                    cp => cp.CoverPageID == this.RadioBtnCoverPages.SelectedValue);
            }
            Response.Redirect("Default.aspx");
        }

        protected void ButtonBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("Default.aspx");
        }

        /// <summary>
        /// Loads the files of the CoverPageDir folder (relative to the web root, or absolute).
        /// </summary>
        private void LoadCoverPages()
        {
            string dir = Path.Combine(Request.PhysicalApplicationPath,
                ConfigurationManager.AppSettings["CoverPageDir"]);
            List<AttachDoc> coverPages = new List<AttachDoc>();

            // A missing folder is not an error: it leaves an empty list and an empty radio list.
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir).OrderBy(f => f))
                {
                    // IDs count from 1 in sorted path order. For files b.pdf and a.pdf, a gets "1"
                    // and b gets "2".
                    coverPages.Add(new AttachDoc
                    {
                        CoverPageID = (coverPages.Count + 1).ToString(),
                        CoverPageName = Path.GetFileNameWithoutExtension(file),
                        CoverPagePath = file
                    });
                }
            }
            CoverPageList.CoverPages = coverPages;
        }
    }
}
