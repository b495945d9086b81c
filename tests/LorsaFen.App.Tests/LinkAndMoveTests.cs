/*
 * Tests links in the site navigation and moving nodes. Links are added, renamed and deleted on the
 * SiteLinks admin pages and checked in a logged-out visitor's pages. Moves are posted as JSON to
 * the Move handler, and the resulting order is read from the Move page's listing, the position
 * column and the homepage navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace LorsaFen.App.Tests
{
    public class LinkAndMoveTests
    {
        private readonly string key = Guid.NewGuid().ToString("N").Substring(0, 8);

        [Fact]
        public void AddEditAndDeleteALink()
        {
            var editor = new Site();
            editor.LogIn();
            // A section with a child page, so that a link added under the section can be checked
            // in the child page's menu.
            var section = Db.Page(1, "One Column With Menu", "Links " + key);
            var child = Db.Page(section, "One Column With Menu", "Links child " + key);

            editor.Get("/Admin/SiteLinks/New.aspx?parent_id=1");
            // A link under node 1 appears with its URL and title on the homepage.
            editor.PostBack("btnSave", new Dictionary<string, string> { { "tbTitle", "Link " + key }, { "tbUrl", "http://example.org/" + key } });
            Assert.Contains("<a href=\"http://example.org/" + key + "\">Link " + key + "</a>", new Site().Get("/"));
            editor.Get("/Admin/SiteLinks/New.aspx?parent_id=" + section);
            editor.PostBack("btnSave", new Dictionary<string, string> { { "tbTitle", "Left link " + key }, { "tbUrl", "/left-" + key } });
            Assert.Contains("<a href=\"/left-" + key + "\">Left link " + key + "</a>", new Site().Get("/Default.aspx?node_id=" + child));

            // The link is a node like pages, found by its key-tagged title.
            var link = (int)Db.Scalar("select nodeid from cms_nodes where title = $1", "Link " + key);
            editor.Get("/Admin/SiteLinks/Edit.aspx?node_id=" + link);
            editor.PostBack("btnSave", new Dictionary<string, string> { { "tbTitle", "Renamed " + key }, { "tbUrl", "http://example.net/" + key } });
            Assert.Contains("<a href=\"http://example.net/" + key + "\">Renamed " + key + "</a>", new Site().Get("/"));

            editor.Get("/Admin/SiteLinks/Delete.aspx?node_id=" + link);
            Assert.Contains("Renamed " + key, editor.Html);
            editor.PostBack("btnYes");
            Assert.DoesNotContain("Renamed " + key, new Site().Get("/"));
        }

        [Fact]
        public void MoveBeforeAfterAndInsideThroughTheHandler()
        {
            var editor = new Site();
            editor.LogIn();
            // Titles containing "&" check that the Move page encodes them.
            var parent = Db.Page(1, "One Column", "Move parent & " + key);
            var a = Db.Page(parent, "One Column", "A " + key);
            var b = Db.Page(parent, "One Column", "B & " + key);
            var c = Db.Page(parent, "One Column", "C " + key);
            var other = Db.Page(1, "One Column", "Other " + key);
            var d = Db.Page(other, "One Column", "D " + key);

            // Moving c before a gives the sibling order c, a, b.
            Move(editor, "{\"moveNodeId\":" + c + ",\"beforeNodeId\":" + a + "}");
            Assert.Equal(new[] { c, a, b }, Order(editor, parent, a, b, c));

            // d moves from the other page into parent, placed after c.
            Move(editor, "{\"moveNodeId\":" + d + ",\"afterNodeId\":" + c + "}");
            Assert.Equal(new[] { c, d, a, b }, Order(editor, parent, a, b, c, d));
            // After the move, the parent's four children hold positions 1 to 4 in their new order.
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { c, d, a, b }.Select(n => (int)Db.Scalar("select position from cms_nodes where nodeid = $1", n)));

            // Moving b inside the other page takes it out of parent, leaving c, d, a.
            Move(editor, "{\"moveNodeId\":" + b + ",\"insideNodeId\":" + other + "}");
            Assert.Equal(new[] { c, d, a }, Order(editor, parent, a, c, d));
            Assert.Equal(other, Db.Scalar("select parentnodeid from cms_nodes where nodeid = $1", b));
            // editor.Html still holds the Move page fetched by the last Order call.
            Assert.Contains(">Move parent &amp; " + key + "<", editor.Html); // titles are encoded on the Move page
            Assert.Contains(">B &amp; " + key + "<", editor.Html);
            var navigation = new Site().Get("/");
            // The homepage navigation lists the children in their new order.
            Assert.True(navigation.IndexOf(">C " + key) < navigation.IndexOf(">D " + key));
            Assert.True(navigation.IndexOf(">D " + key) < navigation.IndexOf(">A " + key));
        }

        private static void Move(Site editor, string data)
        {
            // The move goes as JSON in the "data" form field, with one of beforeNodeId,
            // afterNodeId or insideNodeId per call.
            editor.Post("/Api/Nodes/Move.ashx", new Dictionary<string, string> { { "data", data } });
        }

        /// <summary>The order in which the Move page lists the parent's children among the given nodes.</summary>
        private static int[] Order(Site editor, int parent, params int[] nodes)
        {
            // Scanning starts at the parent's data-id and keeps only the given ids, in page order.
            // Because any matching id after that point counts, a node moved elsewhere is left out
            // of the ids passed in.
            var html = editor.Get("/Admin/Move.aspx");
            var start = html.IndexOf("data-id=\"" + parent + "\"");
            return Regex.Matches(html.Substring(start), "data-id=\"(\\d+)\"").Select(m => int.Parse(m.Groups[1].Value))
                .Where(nodes.Contains).ToArray();
        }
    }
}
