/*
 * Tests page editing from the editor: adding a page, saving a draft versus publishing, the
 * publishing, protection and deletion controls. Each change is checked both in the editor's own
 * HTML and from a logged-out visitor's Site. Pages added through the form are found again in the
 * database by their key-tagged title.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace LorsaFen.App.Tests
{
    public class EditingTests
    {
        private readonly string key = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly Site editor = new Site();

        public EditingTests()
        {
            editor.LogIn();
        }

        /// <summary>Adds a Two Column With Menu page under the parent through the editor and publishes it.</summary>
        private int AddTwoColumnPage(int parent, string button = "btnPublish")
        {
            // The add form is loaded, its layout dropdown posted back so the Two Column fields
            // appear, then the fields are posted with the button; passing btnSavePage saves the
            // page without publishing it.
            editor.Get("/Default.aspx?page_mode=add&parent_id=" + parent);
            editor.PostBack(null, new Dictionary<string, string> { { "ddlPageLayout", Db.LayoutId("Two Column With Menu") } }, "ddlPageLayout");
            editor.PostBack(button, new Dictionary<string, string>
            {
                { "tbTitle", "Added " + key }, { "tbSubtitle", "Sub " + key }, { "tbFriendlyUrl", "added-" + key },
                { "tbLeftText", "<p>left " + key + "</p>" }, { "tbRightText", "<p>right " + key + "</p>" }
            });
            // The title carries the test's key, so it matches one row; the int cast throws if the
            // add did not create the node.
            return (int)Db.Scalar("select nodeid from cms_nodes where title = $1", "Added " + key);
        }

        private void Edit(int page, string button, string layout, string field, string text)
        {
            // Opens the page in edit mode and switches its layout before posting a single field
            // with the chosen save or publish button.
            editor.Get("/Default.aspx?page_mode=edit&node_id=" + page);
            editor.PostBack(null, new Dictionary<string, string> { { "ddlPageLayout", Db.LayoutId(layout) } }, "ddlPageLayout");
            // The title field keeps the page's title after the layout postback.
            Assert.Contains("value=\"Added " + key + "\"", editor.Html);
            Assert.Equal(layout != "Homepage", editor.Html.Contains("tbImageUrl")); // the chosen layout's editor, Homepage's has no image
            editor.PostBack(button, new Dictionary<string, string> { { field, text } });
        }

        [Fact]
        public void AddedPagePublishedFromEditorIsSeenByVisitor()
        {
            var page = AddTwoColumnPage(1);

            // After publishing, the editor is redirected to the page's node_id URL.
            Assert.Equal("?node_id=" + page, editor.Url.Query);
            var html = new Site().Get("/added-" + key);
            Assert.Contains("<h1>Added " + key + "</h1>", html);
            Assert.Contains("<p>left " + key + "</p>", html);
            Assert.Contains("<p>right " + key + "</p>", html);
            // Publishing a new page from the editor creates exactly one version.
            Assert.Equal(1L, Db.Scalar("select count(*) from cms_pageversions where nodeid = $1", page));
        }

        [Fact]
        public void SavedEditStaysUnpublishedUntilPublishingControlsPublishIt()
        {
            var page = AddTwoColumnPage(1);

            // The left text is saved as a draft under the Homepage layout without publishing it.
            Edit(page, "btnSavePage", "Homepage", "tbLeftText", "<p>draft " + key + "</p>");

            Assert.Contains("<p>draft " + key + "</p>", editor.Html);
            Assert.Contains("This version is not published.", editor.Html);
            // The visitor still gets the last published version, with the original left text and
            // none of the draft.
            var visitorHtml = new Site().Get("/Default.aspx?node_id=" + page);
            Assert.Contains("<p>left " + key + "</p>", visitorHtml);
            Assert.DoesNotContain("draft " + key, visitorHtml);

            // The editor is still on the unpublished version, so its publish control publishes
            // that version and the visitor then sees the draft.
            editor.PostBack("publishButton");
            Assert.Contains("This version is published.", editor.Html);
            Assert.Contains("<p>draft " + key + "</p>", new Site().Get("/Default.aspx?node_id=" + page));
        }

        [Fact]
        public void EditPublishedFromEditorIsSeenByVisitor()
        {
            var page = AddTwoColumnPage(1);

            Edit(page, "btnPublish", "One Column With Menu", "tbBodyText", "<p>published " + key + "</p>");

            Assert.Contains("<p>published " + key + "</p>", new Site().Get("/Default.aspx?node_id=" + page));
        }

        [Fact]
        public void SavedNewPageIsPublishedByPublishingControls()
        {
            var page = AddTwoColumnPage(1, "btnSavePage");
            Assert.Contains("This version is not published.", editor.Html);
            var unpublished = new Site().Get("/Default.aspx?node_id=" + page); // saved live, nothing published yet
            Assert.Contains("<h1>Added " + key + "</h1>", unpublished);
            // The page's title is rendered, but none of its region text appears until the version
            // is published.
            Assert.DoesNotContain("left " + key, unpublished);

            editor.PostBack("publishButton");

            Assert.Contains("<p>left " + key + "</p>", new Site().Get("/Default.aspx?node_id=" + page));
        }

        [Fact]
        public void ProtectMakePublicAndDeleteAPage()
        {
            var page = AddTwoColumnPage(1);
            var visitor = new Site();

            // After the add, the editor is on the new page, whose protect control posts back from
            // there.
            editor.PostBack("protectButton");
            Assert.Contains("This page is protected.", editor.Html);
            visitor.Get("/Default.aspx?node_id=" + page);
            // A protected page sends the logged-out visitor to the login page.
            Assert.Equal("/Login.aspx", visitor.Url.AbsolutePath);

            editor.PostBack("makePublicButton");
            Assert.Contains("This page is public.", editor.Html);
            // Once public again, the page is listed as a link on the homepage.
            Assert.Contains(">Added " + key + "</a>", visitor.Get("/"));

            // The delete page names the page before it is confirmed with btnYes.
            editor.Get("/Admin/SitePages/Delete.aspx?node_id=" + page);
            Assert.Contains("Added " + key, editor.Html);
            editor.PostBack("btnYes");
            // After deleting, the editor is returned to node 1.
            Assert.Equal("?node_id=1", editor.Url.Query);
            Assert.DoesNotContain(">Added " + key + "</a>", visitor.Get("/"));
            // Deletion only clears isactive; the row remains, with created-by and updated-by user
            // id 1. SQL concatenation turns the boolean into text, and Replace sets its case to
            // match the expected string.
            Assert.Equal("False 1 1", Db.Scalar("select isactive || ' ' || createdbyuserid || ' ' || updatedbyuserid from cms_nodes where nodeid = $1", page).ToString().Replace("false", "False"));
        }
    }
}
