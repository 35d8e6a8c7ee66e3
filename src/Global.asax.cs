/*
 * Holds the application-wide handlers. At start it sets th-TH as the default thread culture. At
 * application start, application end and session end it clears sign-in and session state. Each
 * request rebuilds the user principal from the roles stored in the forms ticket. Unhandled errors
 * are routed to an error page or an inline message. CreateTicket writes the comma-separated
 * UserData that Application_AuthenticateRequest later splits into roles.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

namespace EllaBex
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("th-TH");
            // Any failure here, such as no session being available at startup, is swallowed by the
            // empty catch in ClearCache.
            ClearCache();
        }
        protected void Application_End(object sender, EventArgs e)
        {
            ClearCache();
        }
        protected void Session_Start(object sender, EventArgs e)
        {
        }
        protected void Application_Error(object sender, EventArgs e)
        {
            Exception exc = Server.GetLastError();
            // The type check is exact, so a subclass such as HttpUnhandledException does not match
            // and goes straight to the inline message below.
            if (exc.GetType() == typeof(HttpException))
            {
                // These messages return without clearing the error, which leaves the framework's
                // default handling in place.
                if (exc.Message.Contains("NoCatch") || exc.Message.Contains("maxUrlLength"))
                    return;
                try
                {
                    // If the transfer fails, the empty catch lets control fall through to the
                    // inline message below.
                    Server.Transfer("HttpErrorPage.aspx");
                }
                catch { }
            }

            // The exception message is HTML-encoded before it is written into the page.
            Response.Write("<h2>Global Page Error</h2>\n");
            Response.Write("<p>" + HttpUtility.HtmlEncode(exc.Message) + "</p>\n");
            Response.Write("Return to the <a href='Default.aspx'>Default Page</a>\n");

            // Log the exception and notify system operators
            ExceptionUtility.LogException(exc, "DefaultPage");
            ExceptionUtility.NotifySystemOps(exc);

            // Clear the error from the server
            Server.ClearError();
        }
        protected void Session_End(object sender, EventArgs e)
        {
            ClearCache();
        }
        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
            // Load roles
            if ((HttpContext.Current.User != null) &&
                HttpContext.Current.User.Identity.IsAuthenticated &&
                (HttpContext.Current.User.Identity is FormsIdentity))
            {
                FormsIdentity formsIdentity = (FormsIdentity)HttpContext.Current.User.Identity;
                FormsAuthenticationTicket ticket = formsIdentity.Ticket;

                // Get the stored user-data, in this case, our roles
                string userData = ticket.UserData;
                // For UserData "Administrators,5,5" the roles become "Administrators", "5" and
                // "5", so the user id also appears as a role name.
                string[] roles = userData.Split(',');
                HttpContext.Current.User = new System.Security.Principal.GenericPrincipal(formsIdentity, roles);
            }
        }

        /// <summary>
        /// All steps share one try, so the first failure skips the remaining steps silently;
        /// Session.Abandon runs last, after the named keys are nulled and the session is cleared.
        /// </summary>
        private void ClearCache()
        {
            try
            {
                HttpContext.Current.User = null;
                FormsAuthentication.SignOut();
                Session["user_authen"] = null;
                Session["user_typ"] = null;
                Session["user_dispaly"] = null;
                Session["user_level"] = null;
                Session["userAuthentication"] = null;
                Session.Clear();
                Session.Abandon();
            }
            catch { }
        }




        /// <summary>
        /// UserType 0 gives "Administrators" and any other value gives "users", then the id is
        /// appended twice: UserType 2 with Id 7 yields "users,7,7". The ticket expires 30 minutes
        /// after issue.
        /// </summary>
        public static void CreateTicket(SYDAVANData.MUser newUser, bool persistantCookie)
        {
             // USER DEFINED DATA: encoded roles
            string userData = "users";
            if (newUser.UserType == 0)
                userData = "Administrators";
            userData += "," + newUser.Id;
            userData += "," + newUser.Id;

            // create ticket
            FormsAuthenticationTicket newTicket = new
                    FormsAuthenticationTicket(1,            // version
                    newUser.UserName,                       // user name
                    DateTime.Now,                           // issue time
                    DateTime.Now.AddMinutes(30),            // expires every 30 minutes
                    persistantCookie,                       // persistent cookie
                    userData,                               // user defined data
                    FormsAuthentication.FormsCookiePath);   // cookie path


            // Encrypt the ticket using machine key
            string encryptedTicket = FormsAuthentication.Encrypt(newTicket);
            // Create the cookie and add the encrypted ticket
            HttpCookie authCookie = new HttpCookie(FormsAuthentication.FormsCookieName, encryptedTicket);
            // Set cookie's expiration date
            if (newTicket.IsPersistent)
            {
                // Only persistent tickets give the cookie an Expires date; otherwise it is a
                // session cookie, while the ticket inside still expires after 30 minutes.
                authCookie.Expires = newTicket.Expiration;
            }
            // Add the cookie to outgoing cookies collection
            HttpContext.Current.Response.Cookies.Add(authCookie);
        }



    }
}
