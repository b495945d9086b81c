/*
 * Tests drive the app through Site and assert on the returned HTML, final URL or content type: the
 * seeded homepage inside its master layout, each layout's text regions and left menu, friendly
 * URLs with a fallback to the homepage, redirects for protected and unpublished pages, and CSS
 * served from a site setting. Tests that create pages put a random key in the titles so their
 * assertions match only their own pages.
 */
using System;
using Xunit;

namespace LorsaFen.App.Tests
{
    public class ViewingTests
    {
        [Fact]
        public void HomepageShowsSeededPageInsideMasterPage()
        {
            var site = new Site();
            var html = site.Get("/");

            Assert.Contains("<h1>Welcome to LorsaFen</h1>", html);
            Assert.Contains("<p>About our research.</p>", html);
            Assert.Contains("<p>News and events.</p>", html);
            Assert.Contains("FIND A RESEARCHER", html);
            Assert.Contains("id=\"top-navigation\"", html);
            // The footer is checked against the stored FOOTER_CONTENT value rather than a literal,
            // so editing that setting does not break the test.
            Assert.Contains("<div id=\"footer\">" + Db.Scalar("select text from cms_sitesettings where settingkey = 'FOOTER_CONTENT'") + "</div>", html);
            Assert.Contains("href=\"/Public/Css/Custom.asmx\"", html);
            Assert.Contains("<h1>Welcome to LorsaFen</h1>", site.Get("/Default.aspx"));
        }

        [Theory]
        [InlineData("One Column", false, "BodyText")]
        [InlineData("One Column With Menu", true, "BodyText")]
        [InlineData("One Column With Menu And Full Width", true, "BodyText", "FullWidthText")]
        [InlineData("Two Column With Menu", true, "LeftText", "RightText")]
        public void EachLayoutShowsItsTextRegions(string layout, bool hasMenu, params string[] regions)
        {
            // The "N" format gives 32 hex digits with no hyphens, and the first 8 become the key,
            // e.g. "1a2b3c4d".
            var key = Guid.NewGuid().ToString("N").Substring(0, 8);
            var section = Db.Page(1, "One Column", "Section & " + key);
            var sibling = Db.Page(section, "One Column", "Sibling & " + key);
            // Each region name becomes "Name: <p>Name of key</p>", e.g. "BodyText: <p>BodyText of
            // 1a2b3c4d</p>", which the loop below then looks for in the page.
            var texts = Array.ConvertAll(regions, r => r + ": <p>" + r + " of " + key + "</p>");
            var page = Db.Page(section, layout, "Page " + key, null, true, texts);

            var html = new Site().Get("/Default.aspx?node_id=" + page);

            Assert.Contains("<h1>Page " + key + "</h1>", html);
            Assert.Contains("<h2>Page " + key + " subtitle</h2>", html);
            foreach (var region in regions)
                Assert.Contains("<p>" + region + " of " + key + "</p>", html);
            // The sibling link is searched only from this marker onward, so a match from the top
            // navigation cannot satisfy the menu check.
            var leftNavigation = html.IndexOf("class=\"left-navigation\"");
            Assert.Equal(hasMenu, leftNavigation >= 0);
            if (hasMenu)
                Assert.Contains(">Sibling &amp; " + key + "</a>", html.Substring(leftNavigation));
            Assert.DoesNotContain("Section & " + key, html); // titles are encoded in both navigations
        }

        [Fact]
        public void FriendlyUrlShowsChildPageAndUnknownPathShowsDefaultPage()
        {
            var key = Guid.NewGuid().ToString("N").Substring(0, 8);
            var parent = Db.Page(1, "One Column", "Parent " + key, "parent-" + key);
            Db.Page(parent, "One Column", "Child & " + key, "child-" + key);

            // The "&" in the child's title must come back encoded as "&amp;" in the heading.
            Assert.Contains("<h1>Child &amp; " + key + "</h1>", new Site().Get("/parent-" + key + "/child-" + key));
            // An unknown path returns the homepage content rather than an error page.
            Assert.Contains("<h1>Welcome to LorsaFen</h1>", new Site().Get("/no-such-page-" + key));
        }

        [Fact]
        public void ProtectedPageSendsVisitorToLoginAndUnpublishedPageToAccessError()
        {
            var protectedParent = Db.Page(1, "One Column", "Protected parent");
            // Only the parent is flagged, so the redirect below shows that protection is taken
            // from an ancestor.
            Db.Scalar("update cms_nodes set protected = true where nodeid = $1", protectedParent);
            var underProtected = Db.Page(protectedParent, "One Column", "Under protected");
            var unpublished = Db.Page(1, "One Column", "Unpublished", null, false);
            var site = new Site();

            site.Get("/Default.aspx?node_id=" + underProtected);
            Assert.Equal("/Login.aspx", site.Url.AbsolutePath);
            // The query is unescaped first, so the check does not depend on how the return address
            // is percent-encoded.
            Assert.Contains("redirectUrl=/Default.aspx?node_id=" + underProtected, Uri.UnescapeDataString(site.Url.Query));

            site.Get("/Default.aspx?node_id=" + unpublished);
            Assert.Equal("/AccessError.aspx", site.Url.AbsolutePath);
        }

        [Fact]
        public void CustomCssIsServedFromSetting()
        {
            // The setting is overwritten before the request, and the response must equal it
            // exactly and carry the text/css content type.
            Db.Scalar("update cms_sitesettings set text = $1 where settingkey = 'CUSTOM_STYLES'", "body { color: teal; }");
            var site = new Site();

            Assert.Equal("body { color: teal; }", site.Get("/Public/Css/Custom.asmx"));
            Assert.Equal("text/css", site.ContentType);
        }
    }
}
