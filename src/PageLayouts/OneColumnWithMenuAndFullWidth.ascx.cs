/*
 * A one-column page layout with a menu and a full-width section, implementing IPageLayout. OnLoad
 * shows either the view panel or the edit panel according to PageMode. Getters read the edit
 * controls, while the Title and Subtitle setters fill both the edit textbox and the view literal.
 * Button and dropdown events are forwarded unchanged to the host through OnSave, OnPublish and
 * OnPageLayoutChanged. Page text is kept in two named regions, BodyText and FullWidthText, which
 * are loaded into both panels and saved from the edit textboxes.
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
  public partial class OneColumnWithMenuAndFullWidth : System.Web.UI.UserControl, IPageLayout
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
        return this.tbTitle.Text;
      }
      set
      {
        // Chained assignment keeps the view literal and the edit textbox in step.
        this.titleView.Text = this.tbTitle.Text = value;
      }
    }

    public string Subtitle
    {
      get
      {
        return this.tbSubtitle.Text;
      }
      set
      {
        this.subtitleView.Text = this.tbSubtitle.Text = value;
      }
    }

    public string FriendlyUrl
    {
      get
      {
        return this.tbFriendlyUrl.Text;
      }
      set
      {
        this.tbFriendlyUrl.Text = value;
      }
    }

    public bool ShowInNav
    {
      get
      {
        // Only the exact value "Yes" means true.
        return this.ddlShowInNav.SelectedValue == "Yes";
      }
      set
      {
        this.ddlShowInNav.SelectedValue = value ? "Yes" : "No";
      }
    }

    public bool Live
    {
      get
      {
        return this.ddlLive.SelectedValue == "Yes";
      }
      set
      {
        this.ddlLive.SelectedValue = value ? "Yes" : "No";
      }
    }

    public string ImageUrl
    {
      get
      {
        // Reading converts the textbox content with ParseImagePath; writing stores the ToImageTag
        // form, both using the current request.
        return this.tbImageUrl.Text.ParseImagePath(this.Request);
      }
      set
      {
        this.tbImageUrl.Text = value.ToImageTag(this.Request);
      }
    }

    public string Caption
    {
      get
      {
        return this.tbCaption.Text;
      }
      set
      {
        this.tbCaption.Text = value;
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

        // Binding uses PageLayoutId as the value and Name as the text, so selection and lookup
        // work by id.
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
        // Depends on AvailablePageLayouts being assigned. A dropdown value that matches no layout
        // id yields null.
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
      // The view panel is shown only in View mode; every other mode edits.
      if (this.PageMode == ContentPageMode.View)
      {
        this.pnlView.Visible = true;
        this.pnlEdit.Visible = false;
      }
      else
      {
        this.pnlView.Visible = false;
        this.pnlEdit.Visible = true;
      }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
      // The event is raised directly, so the host page needs a subscriber for each of the three
      // events.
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
    /// Each region is picked by TextRegion name, and the first match wins. When one is absent, its
    /// controls keep whatever they held.
    /// </summary>
    public void LoadTextFragments(List<TextFragment> textFragments)
    {
      var bodyText = textFragments.FirstOrDefault(x => x.TextRegion.Name == "BodyText");
      if (bodyText != null)
      {
        this.bodyTextView.Text = bodyText.Text;
        this.tbBodyText.Text = bodyText.Text;
      }

      var fullWidthText = textFragments.FirstOrDefault(x => x.TextRegion.Name == "FullWidthText");
      if (fullWidthText != null)
      {
        this.fullWidthTextView.Text = fullWidthText.Text;
        this.tbFullWidthText.Text = fullWidthText.Text;
      }
    }

    /// <summary>
    /// Produces exactly two fragments, body then full width, whatever textRegions holds. A region
    /// name missing from textRegions leaves that fragment's TextRegion null while its text is still
    /// copied from the textbox.
    /// </summary>
    public List<TextFragment> SaveTextFragments(List<TextRegion> textRegions)
    {
      List<TextFragment> textFragments = new List<TextFragment>();

      TextFragment bodyText = new TextFragment();
      bodyText.TextRegion = textRegions.FirstOrDefault(x => x.Name == "BodyText");
      bodyText.Text = this.tbBodyText.Text;
      textFragments.Add(bodyText);

      TextFragment fullWidthText = new TextFragment();
      fullWidthText.TextRegion = textRegions.FirstOrDefault(x => x.Name == "FullWidthText");
      fullWidthText.Text = this.tbFullWidthText.Text;
      textFragments.Add(fullWidthText);

      return textFragments;
    }

    #endregion
  }
}
