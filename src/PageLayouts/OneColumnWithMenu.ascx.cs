/*
 * Renders a one-column page either as a read-only view or as an edit form, with PageMode choosing
 * between them on load. Its properties pass values between the host page and the form controls,
 * turning Yes/No choices into booleans and img tags into paths. Save, Publish and layout changes
 * raise events for the host to handle, and body text travels as TextFragment lists tied to the
 * BodyText region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Hosting;
using LorsaFen.App.Controls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;

namespace LorsaFen.App.PageLayouts
{
  public partial class OneColumnWithMenu : UserControl, IPageLayout
  {
    private IList<PageLayout> _availablePageLayouts;

    public ContentPageMode PageMode { get; set; }

    public string Title
    {
      get
      {
        return tbTitle.Text;
      }
      set
      {
        // Sets both the view literal and the edit box, while the getter reads only the edit box.
        titleView.Text = tbTitle.Text = value;
      }
    }

    public string Subtitle
    {
      get
      {
        return tbSubtitle.Text;
      }
      set
      {
        subtitleView.Text = tbSubtitle.Text = value;
      }
    }

    public string FriendlyUrl
    {
      get
      {
        return tbFriendlyUrl.Text;
      }
      set
      {
        tbFriendlyUrl.Text = value;
      }
    }

    public bool ShowInNav
    {
      get
      {
        // Any selected value other than Yes reads as false.
        return ddlShowInNav.SelectedValue == "Yes";
      }
      set
      {
        ddlShowInNav.SelectedValue = value ? "Yes" : "No";
      }
    }

    public bool Live
    {
      get
      {
        return ddlLive.SelectedValue == "Yes";
      }
      set
      {
        ddlLive.SelectedValue = value ? "Yes" : "No";
      }
    }

    public string ImageUrl
    {
      get
      {
        // The box holds an img tag. The getter returns its path, or null when the box has no
        // self-closing tag with a src.
        return tbImageUrl.Text.ParseImagePath(Request);
      }
      set
      {
        tbImageUrl.Text = value.ToImageTag(Request);
      }
    }

    public string Caption
    {
      get
      {
        return tbCaption.Text; 
      }
      set
      {
        tbCaption.Text = value;
      }
    }

    public IList<PageLayout> AvailablePageLayouts
    {
      get
      {
        return _availablePageLayouts;
      }
      set
      {
        _availablePageLayouts = value;
        ddlPageLayout.DataSource = _availablePageLayouts;
        ddlPageLayout.DataValueField = "PageLayoutId";
        ddlPageLayout.DataTextField = "Name";
        ddlPageLayout.DataBind();
      }
    }

    public PageLayout SelectedPageLayout
    {
      get
      {
        // Searches AvailablePageLayouts, which is not kept between requests, so it must be set on
        // this request first; an unmatched id gives null.
        return AvailablePageLayouts.FirstOrDefault(x => x.PageLayoutId == ddlPageLayout.SelectedValue.ToInt());
      }
      set
      {
        ddlPageLayout.SelectedValue = value.PageLayoutId.ToString();
      }
    }

    public event EventHandler OnPageLayoutChanged;
    public event EventHandler OnSave;
    public event EventHandler OnPublish;

    protected override void OnLoad(EventArgs e)
    {
      if (PageMode == ContentPageMode.View)
      {
        pnlView.Visible = true;
        pnlEdit.Visible = false;
      }
      else
      {
        pnlView.Visible = false;
        pnlEdit.Visible = true;
      }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
      // Raises the event directly, so the host must subscribe to OnSave, OnPublish and
      // OnPageLayoutChanged before any click or change arrives.
      OnSave(sender, e);
    }

    protected void btnPublish_Click(object sender, EventArgs e)
    {
      OnPublish(sender, e);
    }

    protected void ddlPageLayout_SelectedIndexChanged(object sender, EventArgs e)
    {
      OnPageLayoutChanged(sender, e);
    }

    public void LoadTextFragments(List<TextFragment> textFragments)
    {
      // Only the fragment for the BodyText region is shown. Without one, both body fields keep
      // their current text.
      var bodyTextFragment = textFragments.FirstOrDefault(x => x.TextRegion.Name == "BodyText");
      if (bodyTextFragment != null)
      {
        bodyTextView.Text = bodyTextFragment.Text;
        tbBodyText.Text = bodyTextFragment.Text;
      }
    }

    public List<TextFragment> SaveTextFragments(List<TextRegion> textRegions)
    {
      var textFragments = new List<TextFragment>();

      // Always returns exactly one fragment built from the body box. Its region is null when no
      // region named BodyText is passed in.
      var fragment = new TextFragment();
      fragment.TextRegion = textRegions.FirstOrDefault(x => x.Name == "BodyText");
      fragment.Text = tbBodyText.Text;
      textFragments.Add(fragment);

      return textFragments;
    }
  }
}
