/*
 * Signs a user in against the fax web service and fills session state for the rest of the site.
 * Page_Load takes a session ID from the browser's User-Agent and, based on ReturnUrl, stores the
 * scan or print application number. On submit a good login resets the attachment and recipient
 * lists and loads the user's own contact details from SQL Server. Credentials are then kept in
 * session, and forms authentication returns the user to ReturnUrl.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using log4net;
using log4net.Config;
using WelsaRix.OpenApi.CommonLib;
using WelsaRix.OpenApi.Web.AppCode;

namespace WelsaRix.OpenApi.Web
{
    public partial class Login : Page
    {
        private string mSessionID;
        private static readonly ILog log = LogManager.GetLogger(typeof(Login));
        private readonly SqlConnection thisConnection = new SqlConnection(
            ConfigurationManager.ConnectionStrings["FXCConnect"].ToString());

        public Login()
        {
            // Runs on every page instance, reloading log4net configuration before any logging.
            XmlConfigurator.Configure();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session ID travels as one space-separated User-Agent token containing "OAP". If
            // several match, the loop keeps the last one.
            string[] res = Request.Headers["User-Agent"].Split(' ');

            string currSessionID = string.Empty;
            foreach (string s in res.Where(s => s.Contains("OAP")))
            {
                currSessionID = s;
            }
            string[] resSessionID = currSessionID.Split('=');


            try
            {
                // Takes the text after the first '=' minus its final character. A token "x=abc;"
                // yields "abc". With no matching token, Split gives one element, so [1] throws and
                // the catch runs.
                mSessionID = resSessionID[1].Substring(0, resSessionID[1].Length - 1);
                Session["SessionID"] = mSessionID;
            }
            catch (Exception ex)
            {
                // The page still continues after this message, leaving SessionID unset.
                Response.Write("Browser not supported : " + ex.Message);
            }

            //determine if from settings or inbox
            if (Request.QueryString["ReturnUrl"] != null && Request.QueryString["ReturnUrl"].ToLower().Contains("default.aspx"))
            {
                Session["ScanAppNo"] = ScanBrowserService.Instance.MfpApplicationNo;
            }
            else if (Request.QueryString["ReturnUrl"] != null && Request.QueryString["ReturnUrl"].ToLower().Contains("fxinbox.aspx"))
            {
                Session["PrintAppNo"] = PullPrintBrowserService.Instance.MfpApplicationNo;
            }

            Page.Form.DefaultFocus = FindControl("TextBoxUserName").ClientID;
        }

        protected void ButtonSubmit_Click(object sender, EventArgs e)
        {
            FxApi.wfApi faxApi = new FxApi.wfApi();

            // This call sits outside the try, so a web service failure isn't caught here.
            long retVal = faxApi.AuthenticateUser(TextBoxUserName.Text.Trim(), TextBoxPassword.Text.Trim());

            try
            {

                // Return values 0, 1 and 2 mean failure; any other value is taken as the user ID.
                if (retVal != 0 && retVal != 1 && retVal != 2)
                {
                    log.InfoFormat("[Login - Success] - UserID: {0}", retVal.ToString());
                   
                    // Fresh empty lists replace any left from an earlier login in the same
                    // session.
                    Session["AttachDocs"] = new List<AttachDoc>();
                    Session["Recipients"] = new List<FxRecipient>();

                    RetrieveUserInfo(retVal);
      
                    //save FxObject for later use
                    FxObject newObj = new FxObject();
                    newObj.Username = TextBoxUserName.Text.Trim();
                    newObj.Password = TextBoxPassword.Text.Trim();
                    Session["faxObj"] = newObj;

                    // The auth cookie is non-persistent, and the redirect goes to ReturnUrl or the
                    // default page.
                    FormsAuthentication.RedirectFromLoginPage(TextBoxUserName.Text, false);
                }
                else
                {
                    lblError.Text = "Invalid User or Password";
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("[LoginSubmit] - {0}", ex.Message);
            }
        }

        protected void RetrieveUserInfo(long userId)
        {
            // Columns are read by position in RetrieveUserInfo, so their order here must stay
            // fixed. LEFT JOINs with ISNULL give an empty string when an address is missing.
            const string query = @"SELECT c.xDisplayName
            ,dbo.fxfn_User_Cfg_get(c.xUserID, N'COMPANY.NAME') AS xCompName 
            ,ISNULL(email.xDisplayAddress,N'') 
            ,ISNULL(fax.xDisplayAddress,N'')
            ,ISNULL(phone.xDisplayAddress,N'')
                FROM dbo.fxtb_Contacts c
            LEFT JOIN dbo.fxtb_Contact_Addresses email ON (c.xContactID = email.xContactID AND email.xAddressTypeID = 1 AND email.xIsPrimary = 1)
            LEFT JOIN dbo.fxtb_Contact_Addresses fax ON (c.xContactID = fax.xContactID AND fax.xAddressTypeID = 2 AND fax.xIsPrimary = 1)
            LEFT JOIN dbo.fxtb_Contact_Addresses phone ON (c.xContactID = phone.xContactID AND phone.xAddressTypeID = 10 AND phone.xIsPrimary = 1)
                WHERE c.xUserID = @xUserID AND c.xIsSelfContact = 1;";

            var thisCommand = thisConnection.CreateCommand();
            thisCommand.CommandText = query;

            thisCommand.Parameters.AddWithValue("@xUserID", userId);

            try
            {
                thisConnection.Open();

                IDataReader dr = thisCommand.ExecuteReader();

                // Each row overwrites the same keys, so the last row wins. With no rows, the
                // Sender keys are left unset.
                while (dr.Read())
                {
                    Session["SenderName"] = dr.GetString(0);
                    Session["SenderCompany"] = dr.GetString(1);
                    Session["SenderEmail"] = dr.GetString(2);
                    Session["SenderFax"] = dr.GetString(3);
                    Session["SenderPWD"] = TextBoxPassword.Text.Trim();
                    Session["SenderUN"] = TextBoxUserName.Text.Trim();
                    Session["SenderPhone"] = dr.GetString(4);
                    Session["SenderUID"] = userId.ToString();
                }

                thisConnection.Close();
            }
            catch (Exception ex)
            {
                log.ErrorFormat("[RetrieveUserInfo] - {0}", ex.Message);
            }
            finally
            {
                // Also runs after the Close in the try; closing an already closed SqlConnection is
                // harmless.
                thisConnection.Close();
            }
        }
    }
}
