/*
 * Lets a signed-in user edit the title and URL of the link node named by the node_id query string.
 * The first request fills the text boxes from the stored node. Saving writes both values back in a
 * transaction, then redirects to the view of the node's parent.
 */
using System;
using System.Web.UI.WebControls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;
using NHibernate.Linq;

namespace LorsaFen.App.Admin.SiteLinks
{
    [Authorize]
    public class Edit : CmsPage
    {
        protected TextBox tbTitle;
        protected TextBox tbUrl;
        protected Button btnSave;

        protected override void OnLoad(EventArgs e)
        {
            // This runs only on the first request, so on a postback the values the user typed are
            // not overwritten by the stored ones before btnSave_OnClick reads them.
            if (Page.IsPostBack == false)
            {
                var nodeId = Request.QueryString["node_id"].ToNullableInt();
                var node = DbSession.Get<LinkNode>(nodeId);
                tbTitle.Text = node.Title;
                tbUrl.Text = node.Url;
            }
        }

        protected void btnSave_OnClick(object sender, EventArgs e)
        {
            using (var tx = DbSession.BeginTransaction())
            {
                var nodeId = Request.QueryString["node_id"].ToNullableInt();
                var node = DbSession.Get<LinkNode>(nodeId);
                node.Title = tbTitle.Text;
                node.Url = tbUrl.Text;
                DbSession.Save(node);
                tx.Commit();

                Response.Redirect(GetViewNodeUrl(node.Parent));
            }
        }
    }
}
