/*
 * Code-behind for the login form. It reads redirectUrl and message from the query string, sends an
 * already signed-in user on at once, and on a valid submit checks the credentials through
 * SecurityHelpers. After login the user returns to redirectUrl only when IsLocalUrl accepts it,
 * otherwise to Default.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;
using NHibernate;
using NHibernate.Criterion;

namespace LorsaFen.App
{
    public partial class Login : CmsPage
    {
        string redirectUrl = string.Empty;
        string message = string.Empty;

        protected override void OnInit(System.EventArgs e)
        {
            redirectUrl = Request.QueryString["redirectUrl"] ?? string.Empty;
            message = Request.QueryString["message"] ?? string.Empty;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Response.Redirect ends the response by default, so the code below does not run after
            // a redirect.
            if (SecurityHelpers.GetLoggedInUser(Session) != null) 
            {
                RedirectToPreviousPageOrDefault();
            }
            // In the development environment the configured user is put in the session without a
            // password, then the page redirects.
            if (EnvironmentHelper.CurrentRuntimeEnvironment() == RuntimeEnvironment.Development)
            {
                HttpContext.Current.Session["CurrentUser"] = DbSession.Get<User>(EnvironmentHelper.AutoLoginUserId());
                RedirectToPreviousPageOrDefault();
            }

            if (message.IsNotNullOrEmpty())
            {
                pnlMessage.Visible = true;
                // The message comes from the query string, so it is HTML-encoded before display.
                lblMessage.Text = HttpUtility.HtmlEncode(message);
            }
            else
            {
                pnlMessage.Visible = false;
            }
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                if (SecurityHelpers.LoginUser(Session, DbSession, tbLogin.Text, tbPassword.Text))
                {
                    RedirectToPreviousPageOrDefault();
                }
                else
                {
                    pnlErrors.Visible = true;
                    lblErrorMessage.Text = "Invalid login or password.";
                }
            }
            else
            {
                pnlErrors.Visible = true;
            }
        }

        private void RedirectToPreviousPageOrDefault()
        {
            if (redirectUrl.IsNotNullOrEmpty() && IsLocalUrl(redirectUrl))
                Response.Redirect(redirectUrl);
            else
                Response.Redirect(GetWebRoot() + "/Default.aspx");
        }

        /// <summary>
        /// Rejects anything starting with // or a backslash, which browsers can treat as another
        /// host, and anything Uri cannot parse. Any relative URL is accepted, and an absolute one
        /// only for http or https on the request's own host. "/Default.aspx" passes; an absolute
        /// https URL on another host fails.
        /// </summary>
        private bool IsLocalUrl(string url)
        {
            if (url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"))
                return false;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri))
                return false;
            if (!uri.IsAbsoluteUri)
                return true;
            return (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && string.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }
    }
}
