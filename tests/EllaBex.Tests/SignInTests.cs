/*
 * Checks local and directory sign-in, the login page's error display, and the gate that sends
 * visitors to the login page or to Default by user type. DirectorySignIn posts the login form and
 * then follows the address on the page that comes back. That address leads to Default or back to
 * the login page, depending on the directory's answer.
 */
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace EllaBex.Tests
{
    public class SignInTests
    {
        /// <summary>Signs in through the directory stand-in and follows its page on, as a browser does.</summary>
        static Browser DirectorySignIn(string userName, string password)
        {
            var browser = new Browser().SignIn(userName, password);
            // The next address sits in a url=... attribute. HtmlDecode turns entities such as
            // &amp; back into query separators before the address is requested.
            var next = Regex.Match(browser.Html, "url=([^\"]+)\"").Groups[1].Value;
            Assert.NotEmpty(next);
            return browser.Get(HttpUtility.HtmlDecode(next));
        }

        [Fact]
        public void AdminSignsInLocallyAndReachesDefault()
        {
            var browser = new Browser().SignIn("admin", "admin");
            Assert.EndsWith("/Default.aspx", browser.Url.AbsolutePath);
            Assert.Contains("Sign out", browser.Text);
            // A successful local sign-in records a UserLogInSession row for admin; earlier runs
            // may have left more, hence greater than zero.
            Assert.True(Db.Count("SELECT COUNT(*) FROM UserLogInSession l JOIN MUser u ON u.Id = l.User_ID WHERE u.UserName = 'admin'") > 0);
        }

        [Fact]
        public void WrongLocalPasswordFails()
        {
            var browser = new Browser().SignIn("admin", "not-the-password");
            Assert.EndsWith("/AccountLogin.aspx", browser.Url.AbsolutePath);
            Assert.Contains("Login Failed.", browser.Text);
        }

        [Fact]
        public void LoginPageShowsErrorLabelAndFillsName()
        {
            var plain = new Browser().Get("AccountLogin.aspx");
            Assert.DoesNotContain("directory service failed", plain.Text);
            // error=true shows the directory failure label, and user fills the name box.
            var browser = new Browser().Get("AccountLogin.aspx?error=true&user=somebody");
            Assert.Contains("directory service failed", browser.Text);
            Assert.Contains("value=\"somebody\"", browser.Html);
        }

        [Fact]
        public void DirectorySignInCreatesUserOnFirstSignIn()
        {
            // Deleting the user first makes this a first sign-in even if an earlier run created
            // it. UserAuthen rows are not removed, so they are counted beforehand.
            Db.Execute("DELETE FROM MUser WHERE UserName = @p0", "aduser");
            long tokens = Db.Count("SELECT COUNT(*) FROM UserAuthen WHERE User_Name = @p0", "aduser");
            var browser = DirectorySignIn("aduser", "adpass1");
            Assert.EndsWith("/Default.aspx", browser.Url.AbsolutePath);
            // A user created by directory sign-in gets UserType 2, which the gate test below
            // treats as a non-administrator.
            Assert.Equal(2, (int)Db.Scalar("SELECT UserType FROM MUser WHERE UserName = @p0", "aduser"));
            // Exactly one session joins to the user row just created, and UserAuthen gains one row
            // for this sign-in.
            Assert.Equal(1L, Db.Count("SELECT COUNT(*) FROM UserLogInSession l JOIN MUser u ON u.Id = l.User_ID WHERE u.UserName = @p0", "aduser"));
            Assert.Equal(tokens + 1, Db.Count("SELECT COUNT(*) FROM UserAuthen WHERE User_Name = @p0", "aduser"));

            // A second sign-in reuses the existing MUser row instead of adding another.
            DirectorySignIn("aduser", "adpass1");
            Assert.Equal(1L, Db.Count("SELECT COUNT(*) FROM MUser WHERE UserName = @p0", "aduser"));
        }

        [Fact]
        public void DirectorySignInWithWrongPasswordReturnsToLoginWithError()
        {
            var browser = DirectorySignIn("aduser", "wrong");
            Assert.EndsWith("/AccountLogin.aspx", browser.Url.AbsolutePath);
            Assert.Contains("directory service failed", browser.Text);
        }

        [Fact]
        public void DirectoryResponseWithoutUserNameOrKeyGoesBackToLogin()
        {
            // With neither a username nor a key, the response page sends the browser back to login
            // with the directory error. The path is lower-cased so the check ignores the casing of
            // the redirect.
            var browser = new Browser().Get("UserADResponse.aspx");
            Assert.Equal("/accountlogin.aspx", browser.Url.AbsolutePath.ToLowerInvariant());
            Assert.Contains("directory service failed", browser.Text);

            browser = new Browser().Get("UserADResponse.aspx?username=admin");
            Assert.Equal("/accountlogin.aspx", browser.Url.AbsolutePath.ToLowerInvariant());
            // A username alone signs nobody in: the admin-only page still sends this browser to
            // login.
            Assert.EndsWith("/AccountLogin.aspx", browser.Get("ManageUserPage.aspx").Url.AbsolutePath);
        }

        [Fact]
        public void GateSendsAnonymousToLoginAndNonAdministratorsToDefault()
        {
            Assert.EndsWith("/AccountLogin.aspx", new Browser().Get("ReportCarInOut.aspx").Url.AbsolutePath);
            // PostBack checks that a form post, not only a GET, is sent to login when nobody is
            // signed in.
            Assert.EndsWith("/AccountLogin.aspx", new Browser().PostBack("UserInfo.aspx").Url.AbsolutePath);

            var user = DirectorySignIn("aduser", "adpass1");
            // Each admin page must turn away the type-2 user on both GET and postback, while the
            // report page below stays open to that user.
            foreach (var page in new[] { "AccountRegistration.aspx", "ManageUserPage.aspx", "UserInfo.aspx", "UserLogInReport.aspx" })
            {
                Assert.EndsWith("/Default.aspx", user.Get(page).Url.AbsolutePath);
                Assert.EndsWith("/Default.aspx", user.PostBack(page).Url.AbsolutePath);
            }
            Assert.EndsWith("/ReportCarInOut.aspx", user.Get("ReportCarInOut.aspx").Url.AbsolutePath);

            var admin = new Browser().SignIn("admin", "admin");
            Assert.EndsWith("/ManageUserPage.aspx", admin.Get("ManageUserPage.aspx").Url.AbsolutePath);
        }
    }
}
