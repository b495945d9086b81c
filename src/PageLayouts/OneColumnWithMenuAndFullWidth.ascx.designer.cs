namespace LorsaFen.App.PageLayouts
{
  public partial class OneColumnWithMenuAndFullWidth
  {
    protected global::System.Web.UI.WebControls.Panel pnlView;
    protected global::LorsaFen.App.Controls.LeftNavigation leftNavigationView;
    protected global::LorsaFen.App.Controls.NodeImage nodeImageView;
    protected global::LorsaFen.App.Controls.PagePublishingControls publishingControls;
    protected global::LorsaFen.App.Controls.PageProtectionControls protectionControls;
    protected global::System.Web.UI.WebControls.Literal titleView;
    protected global::System.Web.UI.WebControls.Literal subtitleView;
    protected global::System.Web.UI.WebControls.Literal bodyTextView;
    protected global::System.Web.UI.WebControls.Literal fullWidthTextView;
    protected global::System.Web.UI.WebControls.Panel pnlEdit;
    protected global::LorsaFen.App.Controls.LeftNavigation leftNavigationEdit;
    protected global::LorsaFen.App.Controls.NodeImage nodeImageEdit;
    protected global::System.Web.UI.WebControls.DropDownList ddlPageLayout;
    protected global::System.Web.UI.WebControls.TextBox tbTitle;
    protected global::System.Web.UI.WebControls.TextBox tbSubtitle;
    protected global::System.Web.UI.WebControls.TextBox tbFriendlyUrl;
    protected global::System.Web.UI.WebControls.DropDownList ddlShowInNav;
    protected global::System.Web.UI.WebControls.DropDownList ddlLive;
    protected global::System.Web.UI.WebControls.TextBox tbBodyText;
    protected global::System.Web.UI.WebControls.TextBox tbFullWidthText;
    protected global::System.Web.UI.WebControls.TextBox tbImageUrl;
    protected global::System.Web.UI.WebControls.TextBox tbCaption;
    protected global::System.Web.UI.WebControls.Button btnSavePage;
    protected global::System.Web.UI.WebControls.Button btnPublish;
  }
}
