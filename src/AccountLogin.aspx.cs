/*
 * Logs a user in through this page. On the first request it clears the session's user keys, signs
 * out of forms authentication and abandons the session, then fills in the user name and error
 * label from request parameters. When usAdService is on and the name is not "admin", the
 * credentials are posted to an external service and its reply becomes the page. Otherwise the data
 * context checks them, and a matched user is stored in session before the forms cookie is set and
 * the browser redirected.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

using SYDAVANData;

namespace EllaBex
{
    public class AccountLogin : System.Web.UI.Page
    {
        protected Label ErrorLabel;
        protected Login Login1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request, not on the login postback, so any visit to this page
            // logs the current user out.
            if (!IsPostBack)
            {
                Session["user_authen"] = null;
                Session["user_typ"] = null;
                Session["user_dispaly"] = null;
                Session["user_level"] = null;
                Session["userAuthentication"] = null;
                FormsAuthentication.SignOut();
                Session.Abandon();

                string userName = this.Request.Params["user"];

                if (!String.IsNullOrEmpty(userName))
                {
                    this.Login1.UserName = userName;
                }

                string error = this.Request.Params["error"];

                // A missing parameter gives false; only "true", in any letter case, shows the
                // label.
                if (Convert.ToBoolean(error))
                {
                    this.ErrorLabel.Visible = true;
                }

            }
        }

        protected void Login1_Authenticate(object sender, AuthenticateEventArgs e)
        {
            Login login = sender as Login;
            MUser user = null;
            string access_token = null;

            // The "admin" account always skips the external service and is checked locally.
            if (Properties.Settings.Default.usAdService && !login.UserName.Equals("admin"))
            {
                access_token = MDataContext.Instance.GetToken(Session.SessionID, login.UserName, Properties.Settings.Default.So_System_Id);
                string redirectURL = Properties.Settings.Default.SoAdService;
                // The user name and password are escaped because they go into a form-urlencoded
                // body; the other values are inserted as they stand.
                string URLAuthUser = string.Format("system_id={0}&username={1}&password={2}&jpoupuopuoppo={3}&s_id={4}&true_return_page={5}&false_return_page={6}", Properties.Settings.Default.So_System_Id, Uri.EscapeDataString(login.UserName), Uri.EscapeDataString(login.Password), access_token, Session.SessionID, Properties.Settings.Default.true_return_page, Properties.Settings.Default.false_return_page);
                var contentType = "application/x-www-form-urlencoded";
                System.Net.ServicePointManager.Expect100Continue = false;
                var cookie = new System.Net.CookieContainer();
                var request = System.Net.WebRequest.Create(redirectURL) as System.Net.HttpWebRequest;
                request.Method = "POST";
                request.ContentType = contentType;
                request.CookieContainer = cookie;
                // The byte count uses UTF-8, which matches the StreamWriter's default encoding, so
                // multibyte characters still fit the declared length.
                request.ContentLength = System.Text.Encoding.UTF8.GetByteCount(URLAuthUser);
                var sw = new System.IO.StreamWriter(request.GetRequestStream());
                sw.Write(URLAuthUser);
                sw.Close();
                var sr = new System.IO.StreamReader(request.GetResponse().GetResponseStream());
                var result = sr.ReadToEnd();
                sr.Close();
                // The remote reply replaces this page, and Response.End stops processing, so the
                // local check below never runs on this path.
                Response.Write(result);
                Response.End();
                return;
            }

            user = MDataContext.Instance.Authenticate(login.UserName, login.Password, Session.SessionID, System.Web.HttpContext.Current.Request.UserHostAddress);

            // A null user means the data context rejected the credentials.
            if (user == null)
            {
                login.FailureText = "Login Failed.";
                e.Authenticated = false;
                return;
            }

            Session["user_authen"] = user;
            var userType = MDataContext.Instance.MUserTypes.Where(c => c.Id == user.UserType).FirstOrDefault();
            // If no type row matches, "unknown" is stored instead.
            Session["user_typ"] = userType != null ? userType.Name : "unknown";
            Session["user_dispaly"] = user.Display;
            Session["user_level"] = user.UserType;
            Session["userAuthentication"] = user.Display;
            Session.Timeout = 60;
            e.Authenticated = true;

            // Display is the forms identity in both calls; this cookie is always persistent, and
            // the redirect then sets one again using RememberMeSet.
            FormsAuthentication.SetAuthCookie(user.Display, true);
            FormsAuthentication.RedirectFromLoginPage(user.Display, login.RememberMeSet);
        }

        protected void Login1_LoggedIn(object sender, EventArgs e)
        {

        }
        protected void Login1_LoggingIn(object sender, LoginCancelEventArgs e)
        {

        }

    }
}
