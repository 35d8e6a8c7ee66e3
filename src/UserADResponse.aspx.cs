/*
 * Completes a directory sign-in and renders a user-information report. UserADResponse takes a user
 * name and key from the request, checks them against an unexpired UserAuthens row, creates a local
 * MUser on first sign-in, logs the session, fills the session entries other pages read and issues
 * the forms-authentication cookie. UserInfoPage builds a report from View_UserInfos on first load,
 * keeps the document in session and reattaches it to the viewer while it is stored.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Linq;
using SYDAVANData;

namespace EllaBex
{
    public class UserADResponse : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // Request.Params merges query string, form, cookies and server variables, so the name
            // may come from any of them.
            string userName = this.Request.Params["username"];
            // The directory service hands back the key that GetToken stored for this user name.
            string key = this.Request.Params["jpoupuopuoppo"];
            // A separate context is used here instead of Instance, so the inserts below are
            // submitted on their own.
            var db = new MDataContext();
            // Sign-in needs all three: a matching key, the same user name and an expiry still in
            // the future; otherwise the else branch sends the browser back to login.
            if (!string.IsNullOrEmpty(userName) && db.UserAuthens.Any(a => a.AuthenKey == key && a.User_Name == userName && a.ExpireDate > DateTime.Now))
            {

                var user = db.MUsers.Where(m => m.UserName.Equals(userName)).FirstOrDefault();
                if (user == null)
                {
                    // A first sign-in creates the local account with UserType 2, the user name as
                    // display and name, and an empty password.
                    user = new MUser() { C_Date = DateTime.Now, Display = userName, LastName = string.Empty, Password = "", Name = userName, UserName = userName, UserType = 2, Id = 0 };
                    db.MUsers.InsertOnSubmit(user);
                    db.SubmitChanges(System.Data.Linq.ConflictMode.ContinueOnConflict);

                }

                // Each successful sign-in adds a row with the client address and session id, in
                // the table the login report's filter text reads.
                db.UserLogInSessions.InsertOnSubmit(new UserLogInSession() { LogDateTime = DateTime.Now, LogIPAddress = Request.UserHostAddress, Session_ID = Session.SessionID, User_ID = user.Id });
                db.SubmitChanges(System.Data.Linq.ConflictMode.ContinueOnConflict);


                // These entries feed other pages: user_authen gives the current user id, and
                // userAuthentication and user_typ give the master page greeting.
                Session["user_authen"] = user;
                MUserType utype = MDataContext.Instance.MUserTypes.Where(b => b.Id == user.UserType).FirstOrDefault();
                Session["user_typ"] = utype != null ? utype.Name : "unknown";
                Session["user_dispaly"] = user.Display;
                Session["user_level"] = user.UserType;
                Session["userAuthentication"] = user.Display;
                // The session lifetime is set to 60 minutes for this user.
                Session.Timeout = 60;


                FormsAuthentication.SetAuthCookie(user.Display, true);
                // RedirectFromLoginPage sends the browser on to the return URL or the default
                // page.
                FormsAuthentication.RedirectFromLoginPage(user.Display, false);


            }
            else
            {
                Response.Redirect("accountlogin.aspx?error=true");
                Response.End();
            }
        }

        private void OldMethod()
        {
            string key = this.Request.Params["jpoupuopuoppo"];

            if (!string.IsNullOrEmpty(key))
            {
                var db = new MDataContext();
                var userName = "";
                var resultAuth = db.UserAuthens.Where(a => a.AuthenKey == key && a.ExpireDate > DateTime.Now).FirstOrDefault();

                if (resultAuth != null)
                {
                    userName = resultAuth.User_Name;
                    Response.Write("true," + userName);
                    Response.End();
                }
                else
                {
                    Response.Redirect("accountlogin.aspx?error=true");
                    Response.End();
                }
            }
            else
            {
                Response.Redirect("accountlogin.aspx?error=true");
                Response.End();
            }
        }

    }

    public class UserInfoPage : System.Web.UI.Page
    {
        protected System.Web.UI.UpdatePanel UpdatePanel6;
        protected System.Web.UI.WebControls.Label lblRecordCount;
        protected CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer2;
        protected System.Web.UI.UpdatePanel UpdatePanel1;

        protected System.Web.UI.WebControls.Label lblReportName;
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                (Session["UserInfoReport"] as CrystalDecisions.CrystalReports.Engine.ReportDocument)?.Close();
                // The first load clears any earlier document, then builds the report at once,
                // because this page has no filter controls.
                Session["UserInfoReport"] = null;
                lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", 0);
                CreateReport();
            }
            // Runs on every request, so postbacks from the viewer still find the stored document.
            if (Session["UserInfoReport"] != null)
            {
                ReloadReport();
            }


        }

        private void ReloadReport()
        {
            CrystalReportViewer2.ReportSource = (Session["UserInfoReport"] as CrystalDecisions.CrystalReports.Engine.ReportDocument);
            UpdatePanel6.Update();
            CrystalReportViewer2.DataBind();
            CrystalReportViewer2.ShowFirstPage();
        }

        private void CreateReport()
        {
            CrystalDecisions.CrystalReports.Engine.ReportDocument newReport = null;
            try
            {
                (Session["UserInfoReport"] as CrystalDecisions.CrystalReports.Engine.ReportDocument)?.Close();
                Session["UserInfoReport"] = null;
                newReport = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                newReport.Load(Server.MapPath("~/Report/UserInfoReport.rpt"));

                var data = MDataContext.Instance.View_UserInfos.AsEnumerable();


                var tb = MDataContext.Instance.LINQToDataTable(data, "View_UserInfo");

                lblRecordCount.Visible = true;
                // With no rows the message turns red and the new document is closed without being
                // stored.
                if (tb.Rows.Count <= 0)
                {
                    lblRecordCount.Text = "ไม่พบข้อมูลสำหรับออกรายงานกรุณาตรวจสอบเงื่อนไขการออกรายงาน";
                    lblRecordCount.ForeColor = System.Drawing.Color.Red;
                    newReport.Close();
                    return;
                }
                lblRecordCount.ForeColor = System.Drawing.Color.Blue;
                lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", tb.Rows.Count);
                newReport.SetDataSource(tb);

                String filter = "";

                // The report gets an empty filter text because this page offers no filter options.
                newReport.SetParameterValue("ReportFilter", filter);

                Session["UserInfoReport"] = newReport;

                ReloadReport();
            }
            catch (Exception ex)
            {
                newReport?.Close();
                Session["ERR"] = ex;
                Response.Redirect("HttpErrorPage.aspx");
            }
           
        }
    }
}
