/*
 * Tests the search results page reached from the header search box. It checks which pages and
 * grants match a query, and that unpublished and inactive pages are excluded. It also checks that
 * summaries lose markup and script, that long summaries are cut with an ellipsis, and that the
 * echoed query is encoded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace LorsaFen.App.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// Because the key starts with "w", its upper-case form always differs from the stored
        /// text, so searching in upper case tests case-insensitive matching.
        /// </summary>
        private readonly string key = "w" + Guid.NewGuid().ToString("N").Substring(0, 8);

        [Fact]
        public void HeaderSearchFindsPublishedPageAndGrantOnly()
        {
            // The page holds the key in both regions, yet counts as one result; its left-text
            // summary must lose the tags and the script.
            var page = Db.Page(1, "Two Column With Menu", "Found page", null, true,
                "LeftText: <p>About " + key + " <script>var hidden;</script>work</p>", "RightText: <p>other " + key + "</p>");
            // An unpublished page and an inactive page also contain the key, but neither may
            // appear in the results.
            Db.Page(1, "One Column", "Unpublished page", null, false, "BodyText: " + key);
            var deleted = Db.Page(1, "One Column", "Deleted page", null, true, "BodyText: " + key);
            Db.Scalar("update cms_nodes set isactive = false where nodeid = $1", deleted);
            var grant = Db.Scalar("insert into gm_grants (name, description) values ($1, $2) returning grantid", "Grant " + key, "<b>Funding</b> for research");
            var visitor = new Site();

            visitor.Get("/");
            // The search box posts back from the homepage with the key in upper case.
            visitor.PostBack("btnSearch", new Dictionary<string, string> { { "tbSearch", key.ToUpper() } });

            Assert.Equal("/SearchResults.aspx?query=" + key.ToUpper(), visitor.Url.PathAndQuery);
            // Two results: the published page and the grant.
            Assert.Contains("Your search for '" + key.ToUpper() + "' returned 2 result(s).", visitor.Html);
            Assert.Contains("<a href=\"/Default.aspx?node_id=" + page + "\">Found page</a><p>About " + key + " work</p>", visitor.Html);
            // The grant's description loses its tags in the summary.
            Assert.Contains("<a href=\"/GrantManager/Default.aspx?grantId=" + grant + "\">Grant " + key + "</a><p>Funding for research</p>", visitor.Html);
            Assert.DoesNotContain("Unpublished page", visitor.Html);
            Assert.DoesNotContain("Deleted page", visitor.Html);
        }

        [Fact]
        public void LongSummaryIsCutAtSpaceAndQueryIsEncoded()
        {
            // Forty words, "word0" to "word39", make the body text longer than 200 characters.
            var words = string.Join(" ", new string[40].Select((_, i) => "word" + i));
            Db.Page(1, "One Column", "Long page", null, true, "BodyText: " + key + " " + words);
            var visitor = new Site();

            visitor.Get("/SearchResults.aspx?query=" + key);
            // The expected summary is the first 200 characters cut back to their last space,
            // followed by "...".
            var summary = (key + " " + words).Substring(0, 200);
            Assert.Contains("<p>" + summary.Substring(0, summary.LastIndexOf(' ')) + "...</p>", visitor.Html);

            // A query containing markup finds nothing and is echoed HTML-encoded.
            visitor.Get("/SearchResults.aspx?query=" + Uri.EscapeDataString("<b>" + key + "</b>"));
            Assert.Contains("Your search for '&lt;b&gt;" + key + "&lt;/b&gt;' returned 0 result(s).", visitor.Html);
        }
    }
}
