/*
 * Applies en-GB formatting to every page that uses this master and guards access. Pages other than
 * AccountLogin redirect to login when Session["userAuthentication"] is empty. The registration,
 * user-management, user-info and login-report pages also need user_level 1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using SYDAVANData;

namespace EllaBex
{
    public partial class MasterPage : System.Web.UI.MasterPage
    {
        protected override void OnInit(EventArgs e)
        {
            // This replaces the th-TH default set in Global for the request's thread; only
            // CurrentCulture changes, not the UI culture.
            CultureInfo culture = CultureInfo.GetCultureInfo("En-Gb");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            base.OnInit(e);
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!(this.Page is AccountLogin))
            {
                if (Session["userAuthentication"] == null)
                {
                    Response.Redirect("~/AccountLogin.aspx");
                    return;
                }
            }

            // A missing level or any value other than 1 sends the four admin pages to
            // Default.aspx; a stored level that is not an int makes the cast throw.
            if (Session["user_level"] == null || ((int)Session["user_level"]) != 1)
            {
                if (this.Page is NewAccountRegisterPage
                    || this.Page is ManageUserPage
                    || this.Page is UserInfoPage
                    || this.Page is UserLogInReportPage)
                {
                    Response.Redirect("~/Default.aspx");
                }
            }
        }

     
    }
}
