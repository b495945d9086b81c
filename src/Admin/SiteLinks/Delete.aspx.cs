/*
 * Confirmation page for removing a site link. OnInit loads the LinkNode named by the node_id query
 * value, and OnLoad shows its HTML-encoded title. The Yes button deactivates the link inside a
 * committed transaction. Both buttons then redirect to the view URL of the link's parent.
 */
using System;
using System.Web.UI.WebControls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;

namespace LorsaFen.App.Admin.SiteLinks {
    [Authorize]
    public class Delete : CmsPage {
        protected Label lblSectionTitle;
        protected Button btnYes;
        protected Button btnNo;
        private LinkNode _linkToDelete;

        protected override void OnInit(EventArgs e) {
            var nodeId = Request.QueryString["node_id"].ToNullableInt();
            _linkToDelete = DbSession.Get<LinkNode>(nodeId);
        }

        protected override void OnLoad(EventArgs e) {
            lblSectionTitle.Text = System.Web.HttpUtility.HtmlEncode(_linkToDelete.Title);
        }

        protected void btnYes_Click(object sender, EventArgs e) {
            using (var tx = DbSession.BeginTransaction()) {
                // The row is kept and only marked inactive; ChildIsVisible in LeftNavigation
                // rejects inactive nodes, so the link drops out of the menu.
                _linkToDelete.Active = false;
                DbSession.Save(_linkToDelete);
                tx.Commit();
            }

            Response.Redirect(GetViewNodeUrl(_linkToDelete.Parent));
        }

        protected void btnNo_Click(object sender, EventArgs e) {
            Response.Redirect(GetViewNodeUrl(_linkToDelete.Parent));
        }
    }
}
