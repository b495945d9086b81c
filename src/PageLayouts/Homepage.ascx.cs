/*
 * The homepage layout, an IPageLayout that derives from CmsControl and so can read SiteSettings.
 * OnLoad switches between the view and edit panels by PageMode. It then sets four infographic
 * hyperlinks from site settings on every request, in both modes. FriendlyUrl, ImageUrl and Caption
 * are inert here: they read as empty and ignore writes. Page text lives in two regions, LeftText
 * and RightText. LoadTextFragments copies them into both the view literals and the edit textboxes,
 * and SaveTextFragments builds fragments from the textboxes alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;


namespace LorsaFen.App.PageLayouts
{
  public partial class Homepage : CmsControl, IPageLayout
  {
    #region IPageLayout implementation

    private IList<PageLayout> _availablePageLayouts;

    public event EventHandler OnPageLayoutChanged;

    public event EventHandler OnSave;

    public event EventHandler OnPublish;

    public ContentPageMode PageMode { get; set; }

    public string Title
    {
      get
      {
        return tbTitle.Text;
      }
      set
      {
        // The same value goes to the view literal and the edit textbox so both panels agree.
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

    /// <summary>
    /// The homepage has no friendly URL field; the getter always yields an empty string and the
    /// setter discards its value.
    /// </summary>
    public string FriendlyUrl
    {
      get
      {
        return string.Empty;
      }
      set
      {
        // no implementation
      }
    }

    public bool ShowInNav
    {
      get
      {
        // Anything but "Yes" in the dropdown counts as false.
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
        return string.Empty;
      }
      set
      {
        // no implementation
      }
    }

    public string Caption
    {
      get
      {
        return string.Empty;
      }
      set
      {
        // no implementation
      }
    }

    public IList<PageLayout> AvailablePageLayouts
    {
      get
      {
        return this._availablePageLayouts;
      }
      set
      {
        this._availablePageLayouts = value;

        // The dropdown is rebound each time the list is assigned. Its values are PageLayoutId, so
        // the SelectedPageLayout setter, which writes an id string, matches the bound items.
        this.ddlPageLayout.DataSource = this._availablePageLayouts;
        this.ddlPageLayout.DataValueField = "PageLayoutId";
        this.ddlPageLayout.DataTextField = "Name";
        this.ddlPageLayout.DataBind();
      }
    }

    public PageLayout SelectedPageLayout
    {
      get
      {
        // Returns the layout whose id equals the dropdown value after ToInt, or null when none
        // matches. AvailablePageLayouts must already be set.
        return this.AvailablePageLayouts
                 .FirstOrDefault(x => x.PageLayoutId == this.ddlPageLayout.SelectedValue.ToInt());
      }
      set
      {
        this.ddlPageLayout.SelectedValue = value.PageLayoutId.ToString();
      }
    }

    #endregion


    #region Event Handlers

    protected override void OnLoad(EventArgs e)
    {
      // Any mode other than View shows the edit form.
      if (PageMode == ContentPageMode.View)
      {
        this.pnlView.Visible = true;
        this.pnlEdit.Visible = false;
      }
      else
      {
        this.pnlView.Visible = false;
        this.pnlEdit.Visible = true;
      }
      
      // Config links
      hlMeetings.NavigateUrl    = SiteSettings["INFOGRAPHIC_MEETINGS_URL"].Text;
      // The Text of each INFOGRAPHIC setting becomes a link target; the indexer is used without a
      // presence check.
      hlNews.NavigateUrl        = SiteSettings["INFOGRAPHIC_NEWS_URL"].Text;
      hlAwards.NavigateUrl      = SiteSettings["INFOGRAPHIC_AWARDS_URL"].Text;
      hlInitiatives.NavigateUrl = SiteSettings["INFOGRAPHIC_INITIATIVES_URL"].Text;
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
      // Saving is left to the host, which must subscribe to OnSave.
      this.OnSave(sender, e);
    }

    protected void btnPublish_Click(object sender, EventArgs e)
    {
      this.OnPublish(sender, e);
    }

    protected void ddlPageLayout_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.OnPageLayoutChanged(sender, e);
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Fragments are found by their TextRegion name, and the first match wins. A missing region
    /// leaves its literal and textbox as they were, so only one side may be filled.
    /// </summary>
    public void LoadTextFragments(List<TextFragment> textFragments)
    {
      var leftText = textFragments.FirstOrDefault(x => x.TextRegion.Name == "LeftText");
      if (leftText != null)
      {
        this.leftTextView.Text = leftText.Text;
        this.tbLeftText.Text = leftText.Text;
      }

      var rightText = textFragments.FirstOrDefault(x => x.TextRegion.Name == "RightText");
      if (rightText != null)
      {
        this.rightTextView.Text = rightText.Text;
        this.tbRightText.Text = rightText.Text;
      }
    }

    /// <summary>
    /// Always returns two fragments, left then right. A TextRegion is null when textRegions lacks
    /// that name. For example, with only "LeftText" present, the second fragment has no region but
    /// still carries tbRightText's text.
    /// </summary>
    public List<TextFragment> SaveTextFragments(List<TextRegion> textRegions)
    {
      List<TextFragment> textFragments = new List<TextFragment>();

      TextFragment leftText = new TextFragment();
      leftText.TextRegion = textRegions.FirstOrDefault(x => x.Name == "LeftText");
      leftText.Text = this.tbLeftText.Text;
      textFragments.Add(leftText);

      TextFragment rightText = new TextFragment();
      rightText.TextRegion = textRegions.FirstOrDefault(x => x.Name == "RightText");
      rightText.Text = this.tbRightText.Text;
      textFragments.Add(rightText);

      return textFragments;
    }

    #endregion
  }
}
