/*
 * Handles the save button of an admin form that adds a link under a page: it loads the parent from
 * the parent_id query value, saves a live, active, in-nav link with the typed title and URL,
 * commits, then redirects to the parent's view URL.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;

namespace LorsaFen.App.Admin.SiteLinks
{
	[Authorize]
	public partial class New : CmsPage
	{
		protected void btnSave_OnClick(object sender, EventArgs e)
		{
			using (var tx = DbSession.BeginTransaction())
			{
				var parentId = Request.QueryString["parent_id"].ToNullableInt();
				var parent = DbSession.Get<PageNode>(parentId);

				var link = new LinkNode();

				link.Parent = parent;
				link.Title = tbTitle.Text;
				link.Url = tbUrl.Text;
				link.Target = "_self";
				link.ShowInNav = true;
				link.Live = true;
				link.Active = true;
				// The new link goes one past the highest sibling Position, with 0 as the fallback
				// for an empty list: siblings at 1, 2 and 5 give 6, and no siblings give 1.
				link.Position = parent.Children.MaxOrDefault(x => x.Position, 0) + 1;
				DbSession.Save(link);
				tx.Commit();

				Response.Redirect(GetViewNodeUrl(parent));
			}
		}
	}
}
