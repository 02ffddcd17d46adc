/*
 * Runs the whole site for end-to-end tests and drives its pages as a browser would. SiteFixture
 * starts the project's start script on free loopback ports with its own database file and waits
 * until the timesheet page answers. It offers Query to read that database directly and stops the
 * script on Dispose; xUnit builds it once for the site collection. Browser keeps one
 * cookie-holding HttpClient, parses each response's form fields into Form, and posts them back
 * with the hidden handler fields the page's script would set. Set, Post, Dialog and Done thus
 * chain into one user's steps, with controls found by the end of their client IDs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Welririx.Tests
{
    /// <summary>
    /// Starts the site with the project's start script on a free 127.0.0.1 port and a fresh
    /// database, for the whole test run.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can signal the script to stop.
        /// </summary>
        private readonly Process m_Process;
        public string BaseUrl { get; private set; }
        public string DatabaseFile { get; private set; }

        public SiteFixture()
        {
            string root = FindRoot();
            int port = FreePort();
            // Naming the file after the port gives each run its own file; deleting it first drops
            // rows left by an earlier run on the same port.
            string db = Path.Combine(Path.GetTempPath(), "timesheet-test-" + port + ".db");
            File.Delete(db);
            DatabaseFile = db;
            // The script's path is quoted so a root containing spaces still runs.
            var psi = new ProcessStartInfo("bash", "\"" + Path.Combine(root, "start") + "\"")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            // The script takes its web port, a second free port for FastCGI, a no-build switch and
            // the database file from the environment.
            psi.EnvironmentVariables["PORT"] = port.ToString();
            psi.EnvironmentVariables["FCGI_PORT"] = FreePort().ToString();
            psi.EnvironmentVariables["NO_BUILD"] = "1";
            psi.EnvironmentVariables["TIMESHEET_DATABASE"] = db;
            m_Process = Process.Start(psi);
            BaseUrl = "http://127.0.0.1:" + port;
            // Polls every half second for up to 90 seconds; connection failures while the site
            // starts arrive as AggregateException from Result and are retried.
            var deadline = DateTime.Now.AddSeconds(90);
            using (var c = new HttpClient())
            {
                while (true)
                {
                    try
                    {
                        var resp = c.GetAsync(BaseUrl + "/Resources/EmployeeTimesheet.aspx").Result;
                        // Only a 200 counts as started; any other status keeps polling.
                        if (resp.StatusCode == HttpStatusCode.OK) break;
                    }
                    catch (AggregateException) { }
                    if (DateTime.Now > deadline) throw new Exception("the site did not start");
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>The rows of a query on the site's database, each as text joined by spaces.</summary>
        public string[] Query(string sql, params object[] values)
        {
            // A new connection for each call, opened on the same file the site writes.
            using (var c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + DatabaseFile))
            {
                c.Open();
                var cmd = c.CreateCommand();
                cmd.CommandText = sql;
                // Values bind in order to @p0, @p1 and so on.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                var rows = new List<string>();
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        rows.Add(string.Join(" ", Enumerable.Range(0, r.FieldCount).Select(i => Convert.ToString(r.GetValue(i), System.Globalization.CultureInfo.InvariantCulture))));
                return rows.ToArray();
            }
        }

        /// <summary>
        /// Walks up from the test binaries to the first directory holding a start file; one must
        /// exist in some ancestor.
        /// </summary>
        public static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "start"))) dir = dir.Parent;
            return dir.FullName;
        }

        private static int FreePort()
        {
            // Binding port 0 lets the system choose a free port; the listener is then stopped so
            // the site can take that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            // The start script stops nginx and Mono when it is told to end.
            Process.Start("kill", "-TERM " + m_Process.Id).WaitForExit();
            m_Process.WaitForExit(10000);
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>
    /// One browser session on a page: keeps the cookies and the page's form fields, and posts
    /// events the way the page's script does.
    /// </summary>
    public class Browser
    {
        /// <summary>
        /// Shared with every dialog opened from this page, so they all use one cookie jar and one
        /// session.
        /// </summary>
        private readonly HttpClient m_Client;
        private readonly string m_Base;
        public string Url { get; private set; }
        public string Html { get; private set; }
        /// <summary>
        /// Field values by input name, rebuilt from every response and posted back whole by Post.
        /// </summary>
        public Dictionary<string, string> Form { get; private set; }
        /// <summary>Input name by client ID.</summary>
        private Dictionary<string, string> m_Names = new Dictionary<string, string>();

        public Browser(SiteFixture site)
        {
            m_Base = site.BaseUrl;
            m_Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        }

        /// <summary>
        /// Used by Dialog: a new page state on the opener's session.
        /// </summary>
        private Browser(Browser opener, string url)
        {
            m_Base = opener.m_Base;
            m_Client = opener.m_Client;
            Open(url);
        }

        public Browser Open(string path)
        {
            // Absolute URLs, as Dialog builds them, are used as they are; paths are joined to the
            // site's base.
            Url = path.StartsWith("http") ? path : m_Base + path;
            Read(m_Client.GetAsync(Url).Result);
            return this;
        }

        /// <summary>The page shown in the dialog that this page opened.</summary>
        public Browser Dialog()
        {
            // The open dialog is an iframe with a fixed id; its source is HTML-decoded and then
            // resolved against this page's URL, so relative sources work.
            var m = Regex.Match(Html, "<iframe id=\"wxDialogFrame\"[^>]*src=\"([^\"]+)\"");
            Assert.True(m.Success, "no dialog is open");
            string src = WebUtility.HtmlDecode(m.Groups[1].Value);
            return new Browser(this, new Uri(new Uri(Url), src).ToString());
        }

        private void Read(HttpResponseMessage resp)
        {
            Html = resp.Content.ReadAsStringAsync().Result;
            // The body is read first so that a failure on a non-200 status shows the page's HTML.
            Assert.True(resp.StatusCode == HttpStatusCode.OK, Html);
            Form = new Dictionary<string, string>();
            m_Names = new Dictionary<string, string>();
            // Each match is one control plus the text up to the next control or closing tag, which
            // for a textarea or select holds its content or options.
            foreach (Match m in Regex.Matches(Html, "<(input|textarea|select)\\b([^>]*)>(.*?)(?=<(?:/textarea|/select|input|textarea|select)\\b|$)", RegexOptions.Singleline))
            {
                string attrs = m.Groups[2].Value;
                string name = Attr(attrs, "name");
                if (name == null) continue;
                string type = Attr(attrs, "type") ?? "";
                // Matches what a form submits: buttons are left out, and checkboxes and radios are
                // kept only when checked.
                if (type == "submit" || type == "button" || ((type == "checkbox" || type == "radio") && !attrs.Contains("checked"))) continue;
                string value;
                // One leading newline after the textarea tag is dropped, as HTML parsing does.
                if (m.Groups[1].Value == "textarea") value = WebUtility.HtmlDecode(m.Groups[3].Value.TrimStart('\n'));
                else if (m.Groups[1].Value == "select")
                {
                    // The selected option may have selected before or after value; only one
                    // alternative matches, so joining both groups gives its value.
                    var sel = Regex.Match(m.Groups[3].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected");
                    var first = Regex.Match(m.Groups[3].Value, "<option[^>]*value=\"([^\"]*)\"");
                    // With no option selected the first option's value is used, or empty text when
                    // there are no options.
                    value = sel.Success ? sel.Groups[1].Value + sel.Groups[2].Value : (first.Success ? first.Groups[1].Value : "");
                    value = WebUtility.HtmlDecode(value);
                }
                else value = WebUtility.HtmlDecode(Attr(attrs, "value") ?? "");
                // When a name repeats, the last control's value wins.
                Form[name] = value;
                string id = Attr(attrs, "id");
                // Controls without an id are still posted but can't be reached through Value or
                // Set.
                if (id != null) m_Names[id] = name;
            }
        }

        private static string Attr(string attrs, string name)
        {
            // Returns the first quoted value of the attribute, decoded, or null when it is absent.
            var m = Regex.Match(attrs, "\\b" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>The input whose client ID ends with the control ID.</summary>
        public string NameOf(string id)
        {
            // The shortest match wins: for id ebTask, an exact ebTask or a shorter client ID
            // ending in _ebTask is chosen over a longer one.
            var key = m_Names.Keys.Where(k => k == id || k.EndsWith("_" + id)).OrderBy(k => k.Length).FirstOrDefault();
            Assert.True(key != null, "no input " + id + " on " + Url);
            return m_Names[key];
        }

        public string ClientIdOf(string id)
        {
            // Unlike NameOf, this searches every id in the HTML, including grids and tab panes
            // that aren't inputs; First throws when none matches.
            var ids = Regex.Matches(Html, "id=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value);
            return ids.Where(k => k == id || k.EndsWith("_" + id)).OrderBy(k => k.Length).First();
        }

        /// <summary>Clicks a tab of the tab pane.</summary>
        public Browser Tab(string tabId) { return Post("", "tpEmployeeTimesheet", tabId); }

        /// <summary>What the dialog's answer asks its opener to do, done on the opener.</summary>
        public Browser Done(Browser opener)
        {
            // The dialog's answer page calls wxDialogDone with a handler and an argument; the
            // opener posts that handler with the argument as the child value.
            var m = Regex.Match(Html, "wxDialogDone\\('([^']*)','([^']*)'\\)");
            Assert.True(m.Success, "the dialog did not close");
            return opener.Post(m.Groups[1].Value, "", "", "", m.Groups[2].Value);
        }

        /// <summary>The text shown beside a control, or in the message box.</summary>
        public string Message(string id = null)
        {
            // Without an id, this reads the message box text; with one, it takes the first wx-msg
            // span after that control, before its cell ends or another control starts.
            var m = id == null ? Regex.Match(Html, "class=\"wx-msgtext\">([^<]*)<")
                : Regex.Match(Html, "id=\"" + Regex.Escape(ClientIdOf(id)) + "\"[^>]*>(?:(?!</td>|<input|<textarea|<select).)*?<span class=\"wx-msg\">([^<]*)<", RegexOptions.Singleline);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>The cells of a grid's rows.</summary>
        public List<string[]> Rows(string gridId)
        {
            // Only rows with class wx-row are taken, so header rows are skipped; inner tags are
            // stripped from each cell and the text is decoded.
            var grid = Regex.Match(Html, "<table[^>]*id=\"" + Regex.Escape(ClientIdOf(gridId)) + "\".*?</table>", RegexOptions.Singleline);
            return Regex.Matches(grid.Value, "<tr class=\"wx-row\".*?</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(r => Regex.Matches(r.Value, "<td>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
                    .Select(c => WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]*>", ""))).ToArray()).ToList();
        }

        /// <summary>
        /// Both go through NameOf, so an unknown id fails the test rather than adding a stray
        /// field.
        /// </summary>
        public string Value(string id) { return Form[NameOf(id)]; }
        public Browser Set(string id, string value) { Form[NameOf(id)] = value; return this; }

        /// <summary>Raises an applet handler as the page's script does; source is a control ID.</summary>
        public Browser Post(string handler, string source = "", string args = "", string deleted = "", string child = "")
        {
            // The form is copied so the hidden fields added here don't stay in Form; the response
            // then rebuilds Form anyway.
            var fields = new Dictionary<string, string>(Form);
            fields["__WXHANDLER"] = handler;
            // The source is sent as its full client ID, as the page's script sends it.
            fields["__WXSOURCE"] = source == "" ? "" : ClientIdOf(source);
            fields["__WXARGS"] = args;
            fields["__WXDELETED"] = deleted;
            fields["__WXCHILD"] = child;
            Read(m_Client.PostAsync(Url, new FormUrlEncodedContent(fields)).Result);
            return this;
        }
    }
}
