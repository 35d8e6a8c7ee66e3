/*
 * Exercises the administrator's user pages: the create-user wizard, level and site changes on the
 * manage page, the user list report and the sign-in report by date. Register fills the wizard on
 * the admin's own browser, so the page it leaves loaded is what the tests then inspect. NewUser
 * writes a type-2 user straight into MUser for tests that need one without the wizard. Names come
 * from Db.NewName so repeated runs do not collide.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace EllaBex.Tests
{
    public class UserAdminTests
    {
        const string Step = Browser.Content + "CreateUserWizard1$ctl02$";
        const string NoData = "ไม่พบข้อมูลสำหรับออกรายงาน";

        static Browser Register(Browser admin, string userName, string password, string email)
        {
            admin.Get("AccountRegistration.aspx");
            // The wizard's next button has a generated name, so it is read from the page rather
            // than written out.
            var next = Regex.Match(admin.Html, "name=\"([^\"]*StepNextButton[^\"]*)\"").Groups[1].Value;
            return admin.Post((Step + "UserName", userName), (Step + "Password", password), (Step + "ConfirmPassword", password),
                (Step + "Email", email), (Step + "Question", "Colour?"), (Step + "Answer", "Blue"),
                (Step + "txtName", "Jo"), (Step + "txtLastName", "Doe"), (Step + "drpLevel", "2"), (next, "Create User"));
        }

        static int NewUser(string userName)
        {
            // @p0 appears three times, so the user name also fills Name and Display.
            Db.Execute("INSERT INTO MUser (UserName, Password, Name, LastName, Display, UserType, C_Date) VALUES (@p0, 'pw', @p0, 'Test', @p0, 2, NOW())", userName);
            return Convert.ToInt32(Db.Scalar("SELECT Id FROM MUser WHERE UserName = @p0", userName));
        }

        [Fact]
        public void RegisteringAValidUserStoresItAndFinishes()
        {
            var name = Db.NewName("reg");
            var browser = Register(new Browser().SignIn("admin", "admin"), name, "Secret#123", "jo@example.com");
            Assert.EndsWith("/Default.aspx", browser.Url.AbsolutePath);
            // Display joins the first and last names, and the row must hold UserType 2 from
            // drpLevel and the password exactly as entered.
            Assert.Equal("Jo Doe", Db.Scalar("SELECT Display FROM MUser WHERE UserName = @p0 AND UserType = 2 AND Password = 'Secret#123'", name));
        }

        [Fact]
        public void RegistrationRefusesInvalidEntriesWithTheirMessages()
        {
            var admin = new Browser().SignIn("admin", "admin");
            var name = Db.NewName("bad");
            // Each case breaks one rule: a leading space, an existing name, a password containing
            // the user name, or a malformed email.
            var cases = new[]
            {
                (" " + name, "Secret#123", "jo@example.com", "cannot contain leading or trailing spaces"),
                ("admin", "Secret#123", "jo@example.com", "That account already exists"),
                (name, "x" + name + "#1", "jo@example.com", "may not appear anywhere in the password"),
                (name, "Secret#123", "not-an-address", "Invalid Email Address"),
            };
            foreach (var (userName, password, email, message) in cases)
            {
                // Register reloads the registration page each time, so one case's error page never
                // feeds into the next.
                Register(admin, userName, password, email);
                Assert.EndsWith("/AccountRegistration.aspx", admin.Url.AbsolutePath);
                Assert.Contains(message, admin.Text);
            }
            // LIKE with the name between wildcards also catches the space-prefixed case, so no
            // refused entry may leave a row, and admin must not be duplicated.
            Assert.Equal(0L, Db.Count("SELECT COUNT(*) FROM MUser WHERE UserName LIKE @p0", "%" + name + "%"));
            Assert.Equal(1L, Db.Count("SELECT COUNT(*) FROM MUser WHERE UserName = 'admin'"));
        }

        [Fact]
        public void ManageUsersChangesLevelAndSiteMap()
        {
            Db.Execute("INSERT IGNORE INTO Site (Code, Name) VALUES ('UA1', 'Admin Site 1'), ('UA2', 'Admin Site 2')");
            var name = Db.NewName("man");
            int id = NewUser(name);
            var page = new Browser().SignIn("admin", "admin").Get("ManageUserPage.aspx");
            // Finds the select link's postback target in the row after the user's name cell; &#39;
            // is the encoded quote around it.
            var select = Regex.Match(page.Html, "<td>" + name + "</td>.*?__doPostBack\\(&#39;([^&]*)&#39;", RegexOptions.Singleline).Groups[1].Value;
            page.Post(("__EVENTTARGET", select));
            Assert.Contains("value=\"" + name + "\"", page.Html);

            // Setting the event target to DropDownList1 posts as its change would, and the new
            // level 1 is in the database straight afterwards.
            page.Post(("__EVENTTARGET", Browser.Content + "DropDownList1"), (Browser.Content + "DropDownList1", "1"));
            Assert.Equal(1, (int)Db.Scalar("SELECT UserType FROM MUser WHERE Id = @p0", id));

            page.Post((Browser.Content + "DropDownList2", "UA1"), (Browser.Content + "Button1", "Add site"));
            page.Post((Browser.Content + "DropDownList2", "UA2"), (Browser.Content + "Button1", "Add site"));
            // Adding UA2 twice still leaves two map rows, so a duplicate site is not stored again.
            page.Post((Browser.Content + "DropDownList2", "UA2"), (Browser.Content + "Button1", "Add site"));
            Assert.Equal(2L, Db.Count("SELECT COUNT(*) FROM UserSiteMap WHERE User_Id = @p0", id));
            // Text after the "Code Name Selected" header is the user's site table, so the check
            // ignores the site choices elsewhere on the page.
            Assert.Contains("Admin Site 2", page.Text.Substring(page.Text.IndexOf("Code Name Selected")));

            page.Post((Browser.Content + "DropDownList2", "UA1"), (Browser.Content + "Button2", "Remove site"));
            // After UA1 is removed, GROUP_CONCAT of the remaining codes must be exactly UA2.
            Assert.Equal("UA2", Db.Scalar("SELECT GROUP_CONCAT(Site_Code) FROM UserSiteMap WHERE User_Id = @p0", id));
            Assert.DoesNotContain("Admin Site 1", page.Text.Substring(page.Text.IndexOf("Code Name Selected")));
        }

        [Fact]
        public void UserInfoReportListsUsers()
        {
            var name = Db.NewName("info");
            NewUser(name);
            var report = new Browser().SignIn("admin", "admin").Get("UserInfo.aspx");
            Assert.Contains(name, report.ReportColumn("UserName"));

            // Administrators opening the report at the same time each get every user.
            var admins = Enumerable.Range(0, 8).Select(_ => new Browser().SignIn("admin", "admin")).ToList();
            // Eight signed-in admins load the report at once on separate threads, and each must
            // get as many rows as the single load above.
            var rows = Task.WhenAll(admins.Select(admin => Task.Run(() => admin.Get("UserInfo.aspx").ReportRows().Count))).Result;
            Assert.All(rows, count => Assert.Equal(report.ReportRows().Count, count));
        }

        [Fact]
        public void UserSignInReportListsOnlySignInsBetweenTheDates()
        {
            int id = NewUser(Db.NewName("log"));
            // 23:59 on 5 March lies inside a range ending that day, and midnight on 7 March lies
            // outside it, which tests the end-date boundary.
            Db.Execute("INSERT INTO UserLogInSession (LogDateTime, LogIPAddress, Session_ID, User_ID) VALUES ('2021-03-05 23:59:00', '10.0.0.1', 'inside-range', @p0), ('2021-03-07 00:00:00', '10.0.0.1', 'outside-range', @p0)", id);
            var browser = new Browser().SignIn("admin", "admin").Get("UserLogInReport.aspx");
            // Dates are day first, so the range is 4–5 March 2021.
            browser.Post((Browser.Content + "ReportFilter1$txtStartDate", "04/03/2021"), (Browser.Content + "ReportFilter1$txtEndDate", "05/03/2021"),
                (Browser.Content + "btn_CreateReport", "Create Report"));
            var sessions = browser.ReportColumn("Session_ID");
            Assert.Contains("inside-range", sessions);
            Assert.DoesNotContain("outside-range", sessions);

            // The second post reuses the report page already loaded, with a one-day range in 2001
            // that has no sign-ins.
            browser.Post((Browser.Content + "ReportFilter1$txtStartDate", "01/01/2001"), (Browser.Content + "ReportFilter1$txtEndDate", "01/01/2001"),
                (Browser.Content + "btn_CreateReport", "Create Report"));
            Assert.Contains(NoData, browser.Text);
            Assert.Empty(browser.ReportRows());
        }
    }
}
