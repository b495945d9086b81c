/*
 * Shows edit and publish controls for the current page node, to logged-in users only. OnInit takes
 * the node id from node_id, or from the DEFAULT_PAGE_NODE_ID setting when node_id is absent.
 * OnLoad hides the whole control when there is no id or no login, and otherwise shows whether the
 * page is published. Publishing makes the newest version current and sets Live, then reloads the
 * page view.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq;
using FluentNHibernate.Mapping;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;

namespace LorsaFen.App.Controls
{
  public partial class PagePublishingControls : CmsControl
  {
    private int? _nodeId;
    
    protected override void OnInit(EventArgs e)
    {
      // A node_id that is present but not an integer gives null, which hides the control instead
      // of falling back to the default.
      _nodeId = (Request.QueryString["node_id"] != null) ? Request.QueryString["node_id"].ToNullableInt() : SiteSettings["DEFAULT_PAGE_NODE_ID"].Integer;
    }
    
    protected override void OnLoad(EventArgs e)
    {
      if (_nodeId.HasValue && Session.IsLoggedInUser())
      {
        Visible = true;
        
        var pageNode = CmsPage.CurrentNode as PageNode;
        // A page counts as published only when its current version is the last in Versions and it
        // is Live; anything else enables the Publish button.
        if (pageNode.CurrentPageVersion == pageNode.Versions.Last() && pageNode.Live)
        {
          unpublishedMessage.Visible = false;
          publishedMessage.Visible = true;
          publishButton.Enabled = false;
        }
        else
        {
          unpublishedMessage.Visible = true;
          publishedMessage.Visible = false;
          publishButton.Enabled = true;
        }
      }
      else
      {
        Visible = false;
      }
    }

    protected void EditButtonHandler(object sender, EventArgs e)
    {
      Response.Redirect(GetEditPageUrl(CmsPage.CurrentNode));
    }

    protected void PublishButtonHandler(object sender, EventArgs e)
    {
      var pageNode = CmsPage.CurrentNode as PageNode;

      using (var trx = DbSession.BeginTransaction())
      {
        pageNode.CurrentPageVersion = pageNode.Versions.Last();
        pageNode.Live = true;
        trx.Commit();
      }
      
      Response.Redirect(GetViewNodeUrl(CmsPage.CurrentNode));
    }
  }
}
