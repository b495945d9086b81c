/*
 * Ends the user's login on load and redirects to Default.aspx under the web root.
 */
using System;
using LorsaFen.App.Helpers;

namespace LorsaFen.App {
    public class Logout : CmsPage {
        protected override void OnLoad(EventArgs e) {
            Session.LogoutUser();
            Response.Redirect(GetWebRoot() + "/Default.aspx");
        }
    }
}
