/*
 * Shared helpers for the end-to-end tests, which run one at a time because they share one site and
 * one database. Browser drives the site over HTTP with its own cookies and keeps the last
 * response's Url and Html. It rebuilds WebForms posts from that page's fields, and Post and the
 * report readers always work on the page loaded last. Db runs parameterised SQL to seed rows and
 * check results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EllaBex.Tests
{
    /// <summary>A browser-like client: keeps cookies and posts forms back with their hidden fields.</summary>
    public class Browser
    {
        public const string Site = "http://localhost:10162/";
        public const string Content = "ctl00$ContentPlaceHolder1$";
        /// <summary>
        /// Each Browser has its own cookie jar, so separate instances hold separate sessions. The
        /// three-minute timeout leaves room for slow report pages.
        /// </summary>
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromMinutes(3) };

        public Uri Url { get; private set; }
        public string Html { get; private set; }
        /// <summary>
        /// Tags become spaces, entities are decoded and whitespace runs collapse to one space, so
        /// assertions match visible text such as "Code Name Selected".
        /// </summary>
        public string Text => Regex.Replace(HttpUtility.HtmlDecode(Regex.Replace(Html, "<[^>]+>", " ")), @"\s+", " ");

        /// <summary>
        /// Relative paths resolve against the current page, or against Site before any page has
        /// been loaded.
        /// </summary>
        public Browser Get(string path) => Load(client.GetAsync(new Uri(Url ?? new Uri(Site), path)).Result);

        /// <summary>Posts the page's form with its fields, the given ones replacing those of the same name.</summary>
        public Browser Post(params (string Name, string Value)[] values)
        {
            // A given name removes the page's field of that name, and a null value removes it
            // without adding a replacement.
            var names = new HashSet<string>(values.Select(v => v.Name));
            var form = Fields().Where(f => !names.Contains(f.Key)).ToList();
            form.AddRange(values.Where(v => v.Value != null).Select(v => new KeyValuePair<string, string>(v.Name, v.Value)));
            // The form's action is decoded and resolved against the current page, so Post needs a
            // loaded page.
            var action = HttpUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Load(client.PostAsync(new Uri(Url, action), new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>Posts a bare postback to a page, as a form left open while the session changed would.</summary>
        public Browser PostBack(string path) => Load(client.PostAsync(new Uri(Url ?? new Uri(Site), path),
            new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("__EVENTTARGET", "") })).Result);

        public Browser SignIn(string userName, string password) => Get("AccountLogin.aspx").Post(
            (Content + "Login1$UserName", userName), (Content + "Login1$Password", password), (Content + "Login1$LoginButton", "Log In"));

        /// <summary>The cells of the report viewer's rows, one array a row, header first.</summary>
        public List<string[]> ReportRows()
        {
            // Only the first report-rows table is read; if there is none, an empty list comes
            // back.
            var table = Regex.Match(Html, "<table class=\"report-rows\">(.*?)</table>", RegexOptions.Singleline).Groups[1].Value;
            return Regex.Matches(table, "<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(r => Regex.Matches(r.Groups[1].Value, "<t[hd]>(.*?)</t[hd]>").Cast<Match>().Select(c => HttpUtility.HtmlDecode(c.Groups[1].Value)).ToArray())
                .ToList();
        }

        /// <summary>The values of one report column, by its header.</summary>
        public List<string> ReportColumn(string header)
        {
            var rows = ReportRows();
            Assert.NotEmpty(rows);
            // A missing header gives index -1, and reading r[-1] then throws.
            int index = Array.IndexOf(rows[0], header);
            return rows.Skip(1).Select(r => r[index]).ToList();
        }

        Browser Load(HttpResponseMessage response)
        {
            // The response's request URI is that of the final request after any redirects, so Url
            // shows where the site sent the browser.
            Url = response.RequestMessage.RequestUri;
            // The body is always decoded as UTF-8, whatever the response headers say, so non-ASCII
            // page text survives.
            Html = Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result);
            return this;
        }

        IEnumerable<KeyValuePair<string, string>> Fields()
        {
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
            {
                var type = Attribute(input.Value, "type");
                // Submit and image inputs are skipped so only the button a test names is posted.
                // Unchecked boxes and radios send nothing, as in a browser.
                if (type == "submit" || type == "image" || ((type == "checkbox" || type == "radio") && !input.Value.Contains("checked")))
                    continue;
                var name = Attribute(input.Value, "name");
                if (name != null) yield return new KeyValuePair<string, string>(name, Attribute(input.Value, "value") ?? "");
            }
            // For each select, only options written as selected="selected" followed by value="..."
            // in that order are posted.
            foreach (Match select in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
                foreach (Match option in Regex.Matches(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\""))
                    yield return new KeyValuePair<string, string>(HttpUtility.HtmlDecode(select.Groups[1].Value), HttpUtility.HtmlDecode(option.Groups[1].Value));
        }

        static string Attribute(string tag, string name)
        {
            // The leading whitespace keeps the name from matching the tail of a longer attribute
            // name.
            var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }
    }

    /// <summary>Parameterised SQL against the site's MariaDB database.</summary>
    public static class Db
    {
        const string Connection = "Server=127.0.0.1;Port=3306;Database=CarServer;User ID=ellabex;Password=ellabex";

        public static object Scalar(string sql, params object[] args)
        {
            // Each call opens and disposes its own connection. Arguments bind in order as @p0, @p1
            // and so on, and a name may appear several times in the SQL.
            using (var connection = new MySqlConnection(Connection))
            using (var command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < args.Length; i++) command.Parameters.AddWithValue("@p" + i, args[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public static void Execute(string sql, params object[] args) => Scalar(sql, args);

        /// <summary>
        /// Convert.ToInt64 turns the scalar, such as a COUNT(*) result, into a long for comparisons
        /// with long literals.
        /// </summary>
        public static long Count(string sql, params object[] args) => Convert.ToInt64(Scalar(sql, args));

        /// <summary>A user name no other test uses.</summary>
        public static string NewName(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
    }
}
