/*
 * One-column page layout control that shows a page either read-only or as an edit form, chosen by
 * PageMode in OnLoad. Its properties pass page fields to and from the form controls. Its only
 * content region is BodyText, filled by LoadTextFragments and collected by SaveTextFragments.
 * Save, publish and layout-change actions are handed to the hosting page through events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LorsaFen.App.Models;
using LorsaFen.App.Controls;
using LorsaFen.App.Helpers;

namespace LorsaFen.App.PageLayouts
{
    public partial class OneColumn : System.Web.UI.UserControl, IPageLayout
    {
        public ContentPageMode PageMode { get; set; }

        #region IPageLayout members

        public string Title
        {
            get
            {
                return tbTitle.Text;
            }
            set
            {
                // Sets both the view literal and the edit box; the getter reads only the edit box,
                // so it returns what was posted.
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
                // Any selected value other than "Yes" reads as false.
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

        /// <summary>
        /// This layout has no image or caption, so ImageUrl and Caption return empty and ignore
        /// what is set.
        /// </summary>
        public string ImageUrl
        {
            get
            {
                return string.Empty;
            }
            set
            {
                // do nothing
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
                // do nothing
            }
        }

        IList<PageLayout> _availablePageLayouts;
        public IList<PageLayout> AvailablePageLayouts
        {
            get
            {
                return _availablePageLayouts;
            }
            // Binding happens in the setter, so the dropdown lists the layouts as soon as they are
            // assigned, with PageLayoutId as each item's value.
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
                // Finds the layout whose id equals the dropdown's selected value, or null when
                // none matches.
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

        #endregion
       
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The events are raised without a null check, so the hosting page must subscribe
            // before these clicks arrive.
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
            // Only the fragment for the region named BodyText is used; if none matches, both
            // controls keep their current text.
            TextFragment textFragment = textFragments.FirstOrDefault(x => x.TextRegion.Name == "BodyText");
            if (textFragment != null)
            {
                bodyTextView.Text = textFragment.Text;
                tbBodyText.Text = textFragment.Text;
            }
        }

        /// <summary>
        /// Always returns one fragment; its TextRegion is null when the given regions contain no
        /// BodyText.
        /// </summary>
        public List <TextFragment> SaveTextFragments(List <TextRegion> textRegions)
        {
            var textFragments = new List<TextFragment>();
            var bodyTextFragment = new TextFragment()
            {
                TextRegion = textRegions.FirstOrDefault(x => x.Name == "BodyText"), 
                Text = tbBodyText.Text
            };
            textFragments.Add(bodyTextFragment);
            return textFragments;
        }

    }
}
