/*
 * Tests logging in and out. It covers admin navigation shown only while logged in, refused or
 * empty credentials, returning to a protected page after logging in, admin pages turning away
 * logged-out visitors, and a redirect to another host being ignored. Site.LogIn posts the login
 * form, with the admin's credentials unless others are given.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace LorsaFen.App.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Markup of the admin navigation, whose presence shows the session is logged in.
        /// </summary>
        private const string AdminLinks = "class=\"admin-navigation\"";

        [Fact]
        public void LoggingInShowsAdminNavigationAndLoggingOutRemovesIt()
        {
            var page = Db.Page(1, "One Column With Menu", "Login landing");
            var site = new Site();
            Assert.DoesNotContain(AdminLinks, site.Get("/Default.aspx?node_id=" + page));

            // A successful login redirects to the homepage.
            site.LogIn();
            Assert.Equal("/Default.aspx", site.Url.AbsolutePath);
            Assert.Contains(AdminLinks, site.Get("/Default.aspx?node_id=" + page));

            // Logging out redirects to the homepage and removes the admin navigation from the same
            // page.
            site.Get("/Logout.aspx");
            Assert.Equal("/Default.aspx", site.Url.AbsolutePath);
            Assert.DoesNotContain(AdminLinks, site.Get("/Default.aspx?node_id=" + page));
        }

        [Theory]
        [InlineData("admin", "wrong-password")]
        [InlineData("outsider", "outsider-password")]
        public void RefusedCredentialsShowMessageAndStayLoggedOut(string login, string password)
        {
            var site = new Site();
            // Both credential pairs must be refused, leaving the browser on the login page.
            site.LogIn(login, password);

            Assert.Equal("/Login.aspx", site.Url.AbsolutePath);
            Assert.Contains("Invalid login or password.", site.Html);
            site.Get("/Login.aspx");
            // Reloading shows the login form again; the text box id carries the page's naming
            // prefix.
            Assert.Contains("id=\"ctl00_MainContent_tbLogin\"", site.Html);
        }

        [Fact]
        public void EmptyFieldsAreRefusedByValidators()
        {
            var site = new Site();
            // Empty fields are stopped by the validators before any credential check, so the
            // invalid-credentials message must not appear.
            site.LogIn("", "");

            Assert.Contains("Login is required.", site.Html);
            Assert.Contains("Password is required.", site.Html);
            Assert.DoesNotContain("Invalid login or password.", site.Html);
        }

        [Fact]
        public void ProtectedPageOpensAfterLoggingInThroughItsRedirect()
        {
            // The page is seeded published, with body text, then marked protected directly in the
            // database.
            var page = Db.Page(1, "One Column", "Members only", null, true, "BodyText: members text");
            Db.Scalar("update cms_nodes set protected = true where nodeid = $1", page);
            var site = new Site();

            site.Get("/Default.aspx?node_id=" + page);
            Assert.Contains("The page you are trying to view is protected.", site.Html);
            // The protected page shows a login form itself; posting it returns to the same node,
            // now with its content.
            site.PostBack("btnLogin", new Dictionary<string, string> { { "tbLogin", "admin" }, { "tbPassword", "admin-password" } });

            Assert.Equal("?node_id=" + page, site.Url.Query);
            Assert.Contains("members text", site.Html);
        }

        [Fact]
        public void AdminPagesSendLoggedOutVisitorToAccessError()
        {
            var site = new Site();
            // Every admin page, including a SiteLinks page with a query string, must redirect to
            // the access error page.
            foreach (var page in new[] { "/Admin/SiteSettings.aspx", "/Admin/TemplateAndStyles.aspx", "/Admin/Feedback.aspx", "/Admin/Move.aspx", "/Admin/SiteLinks/New.aspx?parent_id=1" })
            {
                site.Get(page);
                Assert.Equal("/AccessError.aspx", site.Url.AbsolutePath);
            }
        }

        [Fact]
        public void RedirectToAnotherHostIsNotFollowed()
        {
            var site = new Site();
            // The login page is given a redirectUrl on another host.
            site.Get("/Login.aspx?redirectUrl=" + Uri.EscapeDataString("http://elsewhere.example/"));
            site.PostBack("btnLogin", new Dictionary<string, string> { { "tbLogin", "admin" }, { "tbPassword", "admin-password" } });

            // Comparing the full URL shows the session stayed on this site's homepage instead of
            // following the redirect.
            Assert.Equal("http://127.0.0.1:8080/Default.aspx", site.Url.ToString());
        }
    }
}
