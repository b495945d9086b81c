/*
 * Page layout control that shows a content page either as a read-only view panel or as an edit
 * form, chosen from PageMode when the control loads. Its properties move values between the caller
 * and the form fields: Title and Subtitle setters fill both the view literal and the edit box,
 * while every getter reads only the edit controls. Button clicks and page-layout changes are
 * passed on unchanged as public events. Text for the two regions named LeftText and RightText
 * comes in through LoadTextFragments and goes out through SaveTextFragments. AvailablePageLayouts
 * must be set before SelectedPageLayout is read, since the getter searches that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LorsaFen.App.Controls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;

namespace LorsaFen.App.PageLayouts
{
    public class TwoColumnWithMenu : UserControl, IPageLayout
    {
        protected Panel pnlView;
        protected LeftNavigation leftNavigationView;
        protected NodeImage nodeImageView;
        protected PagePublishingControls publishingControls;
        protected PageProtectionControls protectionControls;
        protected Literal titleView;
        protected Literal subtitleView;
        protected Literal leftTextView;
        protected Literal rightTextView;
        protected Panel pnlEdit;
        protected LeftNavigation leftNavigationEdit;
        protected NodeImage nodeImageEdit;
        protected DropDownList ddlPageLayout;
        protected TextBox tbTitle;
        protected TextBox tbSubtitle;
        protected TextBox tbFriendlyUrl;
        protected DropDownList ddlShowInNav;
        protected DropDownList ddlLive;
        protected TextBox tbLeftText;
        protected TextBox tbRightText;
        protected TextBox tbImageUrl;
        protected TextBox tbCaption;
        protected Button btnSavePage;
        protected Button btnPublish;

        /// <summary>
        /// Null until AvailablePageLayouts is set; reading SelectedPageLayout before then throws.
        /// </summary>
        private IList<PageLayout> _availablePageLayouts;

        /// <summary>
        /// Read only in OnLoad, so it must be set before the control loads.
        /// </summary>
        public ContentPageMode PageMode { get; set; }

        public string Title
        {
            get
            {
                return tbTitle.Text;
            }
            set
            {
                // Assigns the value to the edit box and then the same value to the view literal.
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
                // Any selected value other than "Yes", including an empty selection, reads as
                // false.
                return ddlShowInNav.SelectedValue == "Yes";
            }
            set
            {
                // The drop-down must already contain the item being selected.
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
                // The box holds the form produced by ToImageTag, and the getter turns it back with
                // ParseImagePath; both use the current Request.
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
                // Binds the drop-down at once, with PageLayoutId as each item's value and Name as
                // its text, replacing any earlier items.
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
                // Converts the selected value with ToInt and returns null when no layout in the
                // list has that id.
                return AvailablePageLayouts.FirstOrDefault(x => x.PageLayoutId == ddlPageLayout.SelectedValue.ToInt());
            }
            set
            {
                // Throws when value is null, and the id must match an item already bound to the
                // drop-down.
                ddlPageLayout.SelectedValue = value.PageLayoutId.ToString();
            }
        }

        /// <summary>
        /// The click and change handlers below raise these events without checking for subscribers,
        /// so a handler must be attached before the matching control can fire.
        /// </summary>
        public event EventHandler OnPageLayoutChanged;
        public event EventHandler OnSave;
        public event EventHandler OnPublish;

        protected override void OnLoad(EventArgs e)
        {
            // Any mode other than View shows the edit panel.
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
            // Passes the button as sender together with the original arguments.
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
            // Every fragment must have a TextRegion, since its Name is read; the first match wins
            // when a region occurs twice, and a missing region leaves both controls unchanged.
            var leftText = textFragments.FirstOrDefault(x => x.TextRegion.Name == "LeftText");
            if (leftText != null)
            {
                leftTextView.Text = leftText.Text;
                tbLeftText.Text = leftText.Text;
            }

            var rightText = textFragments.FirstOrDefault(x => x.TextRegion.Name == "RightText");
            if (rightText != null)
            {
                rightTextView.Text = rightText.Text;
                tbRightText.Text = rightText.Text;
            }
        }

        public List<TextFragment> SaveTextFragments(List<TextRegion> textRegions)
        {
            // Always returns two fragments, LeftText then RightText, with the edit box text; a
            // fragment's TextRegion is null when no region of that name is passed in.
            var textFragments = new List<TextFragment>();

            var textFragment = new TextFragment();
            textFragment.TextRegion = textRegions.FirstOrDefault(x => x.Name == "LeftText");
            textFragment.Text = tbLeftText.Text;
            textFragments.Add(textFragment);

            var textFragment2 = new TextFragment();
            textFragment2.TextRegion = textRegions.FirstOrDefault(x => x.Name == "RightText");
            textFragment2.Text = tbRightText.Text;
            textFragments.Add(textFragment2);

            return textFragments;
        }
    }
}
