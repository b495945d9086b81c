/*
 * End-to-end tests of the admin screens. Each test uses a logged-in editor to change site
 * settings, the template and styles, or feedback through Web Forms postbacks. It then checks what
 * a fresh logged-out Site sees and what the database holds. A random eight-character key tags
 * every value, so assertions match only this test's data in the shared database.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace LorsaFen.App.Tests
{
    public class AdminTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own key: the first
        /// eight hex characters of a new GUID.
        /// </summary>
        private readonly string key = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly Site editor = new Site();

        public AdminTests()
        {
            // Logging in from the constructor gives every test an editor whose cookie session is
            // already authenticated.
            editor.LogIn();
        }

        [Fact]
        public void SiteSettingsShowInHeaderHomepageAndNodeImage()
        {
            // Removing the setting first means the count check at the end shows that saving
            // inserts exactly one row when none exists.
            Db.Scalar("delete from cms_sitesettings where settingkey = 'SUPPORT_WELVIRIO_URL'");
            // The page is seeded straight into the database and opened by node_id below, to show
            // the support link on node pages as well as on the homepage.
            var page = Db.Page(1, "One Column With Menu", "No image " + key);

            editor.Get("/Admin/SiteSettings.aspx");
            editor.PostBack("btnSave", new Dictionary<string, string>
            {
                { "tbResearcher", "/researchers-" + key }, { "tbDoctor", "/doctors-" + key }, { "tbContact", "/contact-" + key },
                { "tbInfographicMeetingsUrl", "/meetings-" + key }, { "tbInfographicNewsUrl", "/news-" + key },
                { "tbInfographicAwardsUrl", "/awards-" + key }, { "tbInfographicInitiativesUrl", "/initiatives-" + key },
                { "tbSupportWelvirio", "/support-" + key }
            });

            // Url is where redirects ended, so saving is expected to land on the homepage.
            Assert.Equal("/Default.aspx", editor.Url.AbsolutePath);
            // A new Site has no cookies, so this is the logged-out visitor's view of the saved
            // links.
            var home = new Site().Get("/");
            foreach (var link in new[] { "researchers", "doctors", "contact", "meetings", "news", "awards", "initiatives" })
                Assert.Contains("href=\"/" + link + "-" + key + "\"", home);
            Assert.Contains("href=\"/support-" + key + "\"", new Site().Get("/Default.aspx?node_id=" + page));
            Assert.Equal(1L, Db.Scalar("select count(*) from cms_sitesettings where settingkey = 'SUPPORT_WELVIRIO_URL'"));
        }

        [Fact]
        public void TemplateAndStylesShowOnEveryPage()
        {
            editor.Get("/Admin/TemplateAndStyles.aspx");
            editor.PostBack("btnSave", new Dictionary<string, string>
            {
                { "tbHeaderImage", "<img src=\"/images/header-" + key + ".png\" />" },
                { "tbFooterContent", "Footer " + key }, { "tbCustomStyles", "h1 { color: red; } /* " + key + " */" }
            });

            var visitor = new Site();
            var home = visitor.Get("/");
            Assert.Contains("src=\"/images/header-" + key + ".png\"", home);
            Assert.Contains("<div id=\"footer\">Footer " + key + "</div>", home);
            // The custom styles are served whole from this endpoint and are compared exactly.
            Assert.Equal("h1 { color: red; } /* " + key + " */", visitor.Get("/Public/Css/Custom.asmx"));
            editor.Get("/Admin/TemplateAndStyles.aspx");
            // Reloading the form shows the stored header markup HTML-encoded inside the text box's
            // value attribute, so the saved value round-trips into the editor.
            Assert.Contains("value=\"&lt;img src=&quot;/images/header-" + key + ".png&quot;", editor.Html);
        }

        [Fact]
        public void FeedbackListsActiveItemsAndDeleteHidesOne()
        {
            // Two active items and one inactive item, all tagged with the key; only the active
            // ones may be listed.
            foreach (var (email, active) in new[] { ("one", true), ("two", true), ("three", false) })
                Db.Scalar("insert into cms_feedbackitems (email, details, isactive) values ($1, $2, $3)", email + "-" + key + "@example.org", "Details " + email, active);

            editor.Get("/Admin/Feedback.aspx");
            Assert.Equal(2, Regex.Matches(editor.Html, "-" + key + "@example.org").Count);
            Assert.DoesNotContain("three-" + key, editor.Html);

            // Cutting the HTML at the first row's email makes the regex below pick the first
            // __doPostBack after it, which is taken as that row's delete link.
            var row = editor.Html.Substring(editor.Html.IndexOf("one-" + key));
            // In the rendered link the quotes around the event target are encoded as &#39;, so the
            // group captures the target's full name.
            var target = Regex.Match(row, "__doPostBack\\(&#39;([^&]*)&#39;").Groups[1].Value;
            // No button and no new values are posted, only the event target, as clicking the link
            // would do.
            editor.PostBack(null, null, target);

            Assert.Equal(1, Regex.Matches(editor.Html, "-" + key + "@example.org").Count);
            Assert.Contains("two-" + key, editor.Html);
            // Deleting hides the item by clearing isactive; the row itself stays in the table.
            Assert.Equal(false, Db.Scalar("select isactive from cms_feedbackitems where email = $1", "one-" + key + "@example.org"));
        }
    }
}
