/*
 * A calendar page layout that implements IPageLayout with a view panel and an edit panel. OnLoad
 * shows one of the two panels according to PageMode. Property getters read the edit form's
 * controls, and the Title and Subtitle setters also copy the value into the view literals. The
 * button and dropdown handlers only raise OnSave, OnPublish or OnPageLayoutChanged for the host
 * page to act on. This layout has no text regions, so loading fragments does nothing and saving
 * yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;


namespace LorsaFen.App.PageLayouts
{
  public partial class CalendarPage : System.Web.UI.UserControl, IPageLayout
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
        // A chained assignment, so the view literal and the edit textbox always start with the
        // same value.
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
        // The dropdown holds "Yes"/"No"; any other selected value reads as false.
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
        // The textbox holds the ToImageTag form of the value, and reading converts it back with
        // ParseImagePath, both against the current request.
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

        // The value field is PageLayoutId and the text is Name, which lets SelectedPageLayout
        // match the selection back by id.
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
        // Looks the selection up in AvailablePageLayouts, so that list must be set first. For
        // example, a selected value of "3" returns the layout with PageLayoutId 3, or null if none
        // matches.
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
      // Every mode other than View shows the edit panel.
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
      // The event is invoked directly, so the host must subscribe to it before a postback reaches
      // this handler.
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
    /// Nothing to fill: the calendar layout keeps no text fragments.
    /// </summary>
    public void LoadTextFragments(List<TextFragment> textFragments)
    {
    }

    public List<TextFragment> SaveTextFragments(List<TextRegion> textRegions)
    {
      List<TextFragment> textFragments = new List<TextFragment>();

      return textFragments;
    }

    #endregion
  }
}
