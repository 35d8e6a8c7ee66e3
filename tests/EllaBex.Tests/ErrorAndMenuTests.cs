/*
 * Drives the running site as admin to check error handling and the menu. A bad date on the sign-in
 * report and a failing report page must each reach an error page and add an entry to the App_Data
 * logs. Every menu link must open without the word Error.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace EllaBex.Tests
{
    public class ErrorAndMenuTests
    {
        static string AppData(string file)
        {
            // Climbs from the test binaries until a folder holding run.sh marks the root, under
            // which src/App_Data sits.
            var dir = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "run.sh"))) dir = dir.Parent;
            var path = Path.Combine(dir.FullName, "src", "App_Data", file);
            // A missing log reads as an empty string, so the assertions below fail as plain
            // mismatches rather than with an IO exception.
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        [Fact]
        public void ReportErrorIsShownOnTheErrorPageAndLogged()
        {
            var browser = new Browser().SignIn("admin", "admin").Get("UserLogInReport.aspx");
            // "not-a-date" cannot be parsed as the start date, which raises the FormatException
            // that the log entry is checked for.
            browser.Post((Browser.Content + "ReportFilter1$txtStartDate", "not-a-date"), (Browser.Content + "btn_CreateReport", "Create Report"));
            Assert.EndsWith("/HttpErrorPage.aspx", browser.Url.AbsolutePath);
            var message = Regex.Match(browser.Html, "<span id=\"exMessage\">([^<]+)</span>").Groups[1].Value;
            Assert.NotEmpty(message);
            Assert.Contains("UserLogInReportPage.CreateReport", browser.Text);
            // Removing carriage returns lets the "\n"-joined expected entry match whatever line
            // endings the log was written with.
            Assert.Contains("Source: HttpErrorPage\nException Type: System.FormatException\nException: " + message, AppData("ErrorLog.txt").Replace("\r", ""));
            // Outside the master page's en-GB the site runs in Thai culture, whose years are Buddhist-era.
            Assert.Matches(@"\*{10} \d+/\d+/" + (System.DateTime.Today.Year + 543) + @" [\d:]+ \*{10}\nSource: HttpErrorPage", AppData("ErrorLog.txt").Replace("\r", ""));
            Assert.Contains("EllaBex error System.FormatException", AppData("SystemOps.log"));
        }

        [Fact]
        public void UnhandledErrorReachesApplicationErrorPageAndLog()
        {
            var browser = new Browser().SignIn("admin", "admin").Get("ReportSiteTimeUsage.aspx");
            Assert.Contains("Global Page Error", browser.Text);
            var log = AppData("ErrorLog.txt");
            // LastIndexOf takes the newest DefaultPage entry, so entries from earlier runs cannot
            // satisfy the check. If there is no such entry, Substring throws.
            var entry = log.Substring(log.LastIndexOf("Source: DefaultPage"));
            Assert.Contains("EllaBex.ReportSiteTimeUsage.InitFilterData", entry);
        }

        [Fact]
        public void EveryMenuPageOpensForTheAdministrator()
        {
            var browser = new Browser().SignIn("admin", "admin");
            var links = Regex.Matches(browser.Html, "<li><a href=\"([^\"]+)\">").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Contains("Default.aspx", links);
            Assert.Contains("Contract.aspx", links);
            // Exactly eighteen menu links are expected, so adding or removing a menu entry changes
            // this count.
            Assert.Equal(18, links.Count);
            foreach (var link in links)
            {
                browser.Get(link);
                // The query string is cut off and only the path is compared, so a redirect to any
                // other page fails the check.
                Assert.Equal("/" + link.Split('?')[0], browser.Url.AbsolutePath);
                Assert.DoesNotContain("Error", browser.Text);
            }
        }
    }
}
