/*
 * Confirms and performs a soft delete of one page node. OnInit loads the node named by the node_id
 * query value, and OnLoad shows its title. Yes marks it inactive in a committed transaction and
 * then opens the parent's view, while No returns to the node itself.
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

namespace LorsaFen.App.Admin.SitePages
{
  [Authorize]
  public partial class Delete : CmsPage
  {
    private PageNode _pageToDelete;

    protected override void OnInit(EventArgs e)
    {

      var nodeId = Request.QueryString["node_id"].ToNullableInt();
      _pageToDelete = DbSession.Get<PageNode>(nodeId);
    }
      
    protected override void OnLoad(EventArgs e)
    {
      lblPageTitle.Text = HttpUtility.HtmlEncode(_pageToDelete.Title);
    }

    protected void btnYes_Click(object sender, EventArgs e)
    {
      using (var trx = DbSession.BeginTransaction())
      {
        // Deleting only clears Active, so the row and its versions stay in the database.
        _pageToDelete.Active = false;
        DbSession.Save(_pageToDelete);
        trx.Commit();
      }

      Response.Redirect(GetViewNodeUrl(_pageToDelete.Parent));
    }

    protected void btnNo_Click(object sender, EventArgs e)
    {
      Response.Redirect(GetViewNodeUrl(_pageToDelete));
    }
  }
}
