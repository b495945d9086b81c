/*
 * Builds the site's top navigation from the page tree. OnLoad loads the root page node through the
 * NHibernate session and binds its children to the mainNav repeater, ordered by Position. Only
 * children marked ShowInNav and Active are bound, and non-administrators get only Live ones. The
 * protected helpers turn a repeater item or data item into its CSS class, HTML-encoded title and
 * URL. GetVisibleChildren supplies a second level, filtered by ChildIsVisible.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;
using System.Collections;
using NHibernate.Criterion;


namespace LorsaFen.App.Controls
{
  public partial class TopNavigation : CmsControl
  {
    protected override void OnLoad(EventArgs e)
    {
      // The root is the one PageNode whose Parent is null; UniqueResult expects at most one such
      // row.
      PageNode homepage = DbSession.CreateCriteria<PageNode>()
                              .Add(Restrictions.IsNull("Parent"))
                              .UniqueResult<PageNode>();

      // System administrators also see children that are not Live, so unpublished pages appear in
      // their menu.
      if (SecurityHelpers.IsLoggedInUser(Session) && SecurityHelpers.GetLoggedInUser(Session).IsSystemAdministrator)
      {
        this.mainNav.DataSource = homepage.Children
                                    .Where(x => x.ShowInNav && x.Active)
                                    .OrderBy(x => x.Position);
        this.mainNav.DataBind();
      }
      else
      {
        this.mainNav.DataSource = homepage.Children
                                    .Where(x => x.ShowInNav && x.Active && x.Live)
                                    .OrderBy(x => x.Position);
        this.mainNav.DataBind();
      }
    }

    /// <summary>
    /// The class list is built in a fixed order. For example, the second item (ItemIndex 1) that is
    /// the selected node gives "item item-2 active cf".
    /// </summary>
    protected string GetItemCssClass(RepeaterItem item)
    {
      Node node = item.DataItem as Node;

      List<string> classes = new List<string>() {
        "item",
        "item-" + (item.ItemIndex + 1).ToString()
      };

      // Nodes are matched by NodeId, so "active" is added even when the data item is a different
      // object instance for the same node.
      if (CmsPage.SelectedNode != null && CmsPage.SelectedNode.NodeId == node.NodeId)
        classes.Add("active");

      classes.Add("cf");

      return String.Join(" ", classes.ToArray());
    }

    protected string GetNodeTitle(object node)
    {
      return HttpUtility.HtmlEncode((node as Node).Title);
    }

    protected string GetNodeUrl(object node)
    {
      // The friendly URL is used when present; otherwise a page falls back to the node_id query
      // string and a link to its URL.
      if ((node as Node).FriendlyUrl.IsNotNullOrEmpty())
        return UrlHelpers.GetWebRoot(Request) + "/" + (node as Node).FriendlyUrl;
      else
        return UrlHelpers.GetViewNodeUrl(Request, node as Node);
    }

    /// <summary>
    /// Only a PageNode has children here; any other data item gets an empty list, so its submenu
    /// binds nothing.
    /// </summary>
    protected IEnumerable<Node> GetVisibleChildren(object parentNode)
    {
      if (parentNode is PageNode)
        return (parentNode as PageNode).Children
                   .Where(x => ChildIsVisible(x))
                   .OrderBy(x => x.Position);

      return new List<Node>();
    }

    /// <summary>
    /// A child must be ShowInNav and Active. A logged-in user then sees it at once, and an
    /// anonymous user is refused when the parent is Protected. Otherwise PageNode and LinkNode pass
    /// and all other node types are hidden. Live is not checked in this method.
    /// </summary>
    private bool ChildIsVisible(Node node)
    {
      if (node.ShowInNav && node.Active)
      {
        if (SecurityHelpers.IsLoggedInUser(Session))
          return true;

        if (node.Parent.Protected && !SecurityHelpers.IsLoggedInUser(Session))
          return false;

        if ((node is PageNode) || (node is LinkNode))
          return true;

        if ((node is PageNode) && ((node as PageNode).CurrentPageVersion != null))
          return true;
      }

      return false;
    }
  }
}
