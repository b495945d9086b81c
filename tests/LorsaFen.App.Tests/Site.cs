/*
 * Test helpers shared by the site's tests, run one after another under the assembly attribute.
 * Site wraps an HttpClient with its own cookies. Each request records the response body, the final
 * URL after redirects and the content type, and fails the test on a non-success status. PostBack
 * rebuilds a Web Forms post from the current HTML with regexes, so it needs a page loaded first.
 * Db runs single-value SQL with positional parameters and seeds published pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorsaFen.App.Tests
{
    /// <summary>
    /// A browser session against the running site (scripts/test.sh starts it): follows redirects,
    /// keeps cookies, and posts Web Forms back with the page's fields and the clicked button.
    /// </summary>
    public class Site
    {
        /// <summary>
        /// Base address of the running site, which each path is appended to and which URL
        /// assertions compare against.
        /// </summary>
        public const string Root = "http://127.0.0.1:8080";
        private readonly HttpClient client;

        public Site()
        {
            // Each Site has its own cookie container, so a new Site is a logged-out visitor.
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        }

        public string Html { get; private set; }
        public Uri Url { get; private set; }
        public string ContentType { get; private set; }

        public string Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, Root + path));
        }

        public string Post(string path, Dictionary<string, string> fields)
        {
            return Send(new HttpRequestMessage(HttpMethod.Post, Root + path) { Content = new FormUrlEncodedContent(fields) });
        }

        /// <summary>
        /// Posts the current page's form: its hidden fields, inputs, selects and text areas, then
        /// the given values (matched by the end of a field's name) and the button, if any.
        /// </summary>
        public string PostBack(string button, Dictionary<string, string> values = null, string eventTarget = null)
        {
            // Takes the action of the first form tag in the page.
            var form = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"");
            var fields = new Dictionary<string, string>();
            // The pattern lets a quoted attribute value contain ">", so such an input is still
            // matched whole.
            foreach (Match input in Regex.Matches(Html, "<input(?:[^>\"]|\"[^\"]*\")*>"))
            {
                var attributes = Attributes(input.Value);
                var type = attributes.GetValueOrDefault("type", "text");
                // Unnamed inputs, submit and button inputs, and unchecked checkboxes are skipped;
                // the clicked button is added later.
                if (!attributes.ContainsKey("name") || type == "submit" || type == "button" || (type == "checkbox" && !attributes.ContainsKey("checked")))
                    continue;
                // An input without a value attribute posts an empty string.
                fields[attributes["name"]] = attributes.GetValueOrDefault("value", "");
            }
            foreach (Match select in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(select.Groups[2].Value, "<option[^>]*>").Select(o => Attributes(o.Value)).ToList();
                // The selected option is posted, or the first one if none is selected; a select
                // with no options posts "".
                var chosen = options.FirstOrDefault(o => o.ContainsKey("selected")) ?? options.FirstOrDefault();
                fields[select.Groups[1].Value] = chosen == null ? "" : chosen["value"];
            }
            foreach (Match area in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                fields[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));

            foreach (var value in values ?? new Dictionary<string, string>())
                fields[Name(fields, value.Key)] = value.Value;
            if (button != null)
            {
                // A button without submit behaviour posts back through __doPostBack with its name as the event target.
                var clicked = Regex.Matches(Html, "<input[^>]*type=\"(submit|button)\"[^>]*>").Select(m => Attributes(m.Value))
                    .First(a => a["name"].EndsWith("$" + button));
                if (clicked["type"] == "button")
                    eventTarget = clicked["name"];
                else
                    fields[clicked["name"]] = clicked["value"];
            }
            if (eventTarget != null)
                fields["__EVENTTARGET"] = eventTarget.Contains("$") ? eventTarget : Name(fields, eventTarget);

            // The action is HTML-decoded and resolved against the current URL, since it may be
            // relative.
            var action = new Uri(Url, WebUtility.HtmlDecode(form.Groups[1].Value));
            return Send(new HttpRequestMessage(HttpMethod.Post, action) { Content = new FormUrlEncodedContent(fields) });
        }

        public void LogIn(string login = "admin", string password = "admin-password")
        {
            // Loading the login page first gives PostBack its form and hidden fields.
            Get("/Login.aspx");
            PostBack("btnLogin", new Dictionary<string, string> { { "tbLogin", login }, { "tbPassword", password } });
        }

        private string Send(HttpRequestMessage request)
        {
            var response = client.Send(request);
            Html = response.Content.ReadAsStringAsync().Result;
            // After redirects, the response's request message is the last request sent, so Url is
            // the final address.
            Url = response.RequestMessage.RequestUri;
            ContentType = response.Content.Headers.ContentType?.MediaType;
            // The failure message strips style blocks, tags and repeated whitespace, leaving the
            // error page's readable text.
            Assert.True(response.IsSuccessStatusCode, $"{(int)response.StatusCode} at {Url}: " +
                Regex.Replace(Html, "<style.*?</style>|<[^>]+>|\\s+(?=\\s)", "", RegexOptions.Singleline));
            return Html;
        }

        private static string Name(Dictionary<string, string> fields, string suffix)
        {
            // Returns the first key ending in "$" plus the suffix; if none ends that way, the
            // suffix itself is returned.
            return fields.Keys.FirstOrDefault(k => k.EndsWith("$" + suffix)) ?? suffix;
        }

        private static Dictionary<string, string> Attributes(string tag)
        {
            // Duplicate attribute names keep the first value, and values are HTML-decoded.
            return Regex.Matches(tag, "([\\w-]+)=\"([^\"]*)\"")
                .GroupBy(m => m.Groups[1].Value)
                .ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value));
        }
    }

    /// <summary>The site's database, for the tests' own setup data and checks.</summary>
    public static class Db
    {
        private const string ConnectionString = "Host=127.0.0.1;Database=lorsafen;Username=lorsafen;Password=lorsafen";

        /// <summary>
        /// Opens a new connection for each call and returns the first column of the first row, or
        /// null when the query returns no rows.
        /// </summary>
        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    foreach (var value in values)
                        command.Parameters.Add(new NpgsqlParameter { Value = value });
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>The id of the named page layout, as the layout dropdown posts it.</summary>
        public static string LayoutId(string name)
        {
            // Returned as a string because the form field is posted as text.
            return Scalar("select pagelayoutid from cms_pagelayouts where name = $1", name).ToString();
        }

        /// <summary>
        /// A live, published page under the parent in the named layout, with one text for each of
        /// the layout's regions ("Region: text"); returns its node id.
        /// </summary>
        public static int Page(int parentId, string layout, string title, string friendlyUrl = null, bool live = true, params string[] texts)
        {
            // The new node is placed last among its siblings: its position is their count plus
            // one, so with three children it gets 4. A null friendly URL is stored as SQL NULL.
            var nodeId = (int)Scalar(
                "insert into cms_nodes (nodetype, parentnodeid, title, subtitle, friendlyurl, showinnav, live, isactive, position, pagelayoutid) " +
                "values ('PageNode', $1, $2, $3, $4, true, $5, true, (select count(*) + 1 from cms_nodes where parentnodeid = $1), " +
                "(select pagelayoutid from cms_pagelayouts where name = $6)) returning nodeid",
                parentId, title, title + " subtitle", (object)friendlyUrl ?? DBNull.Value, live, layout);
            // A version published now is created and made the node's current version.
            var versionId = (int)Scalar("insert into cms_pageversions (nodeid, publishedat) values ($1, now()) returning pageversionid", nodeId);
            Scalar("update cms_nodes set currentpageversionid = $1 where nodeid = $2", versionId, nodeId);
            foreach (var text in texts)
            {
                // Each text is split at the first ": " into a region name and its text. The insert
                // selects the region by layout and name, so a name the layout lacks inserts
                // nothing.
                var parts = text.Split(": ", 2);
                Scalar("insert into cms_textfragments (pageversionid, textregionid, text) select $1, textregionid, $2 from cms_textregions r " +
                       "join cms_pagelayouts l using (pagelayoutid) where l.name = $3 and r.name = $4", versionId, parts[1], layout, parts[0]);
            }
            return nodeId;
        }
    }
}
