namespace LorsaFen.App.PageLayouts
{
  public partial class CalendarPage
  {
    protected global::System.Web.UI.WebControls.Panel pnlView;
    protected global::LorsaFen.App.Controls.LeftNavigation leftNavigation1;
    protected global::LorsaFen.App.Controls.NodeImage nodeImageView;
    protected global::LorsaFen.App.Controls.PagePublishingControls publishingControls;
    protected global::LorsaFen.App.Controls.PageProtectionControls protectionControls;
    protected global::System.Web.UI.WebControls.Literal titleView;
    protected global::System.Web.UI.WebControls.Literal subtitleView;
    protected global::LorsaFen.App.Controls.Calendar calendarView;
    protected global::System.Web.UI.WebControls.Panel pnlEdit;
    protected global::LorsaFen.App.Controls.LeftNavigation leftNavigationEdit;
    protected global::LorsaFen.App.Controls.NodeImage nodeImageEdit;
    protected global::System.Web.UI.WebControls.DropDownList ddlPageLayout;
    protected global::System.Web.UI.WebControls.TextBox tbTitle;
    protected global::System.Web.UI.WebControls.TextBox tbSubtitle;
    protected global::System.Web.UI.WebControls.TextBox tbFriendlyUrl;
    protected global::System.Web.UI.WebControls.DropDownList ddlShowInNav;
    protected global::System.Web.UI.WebControls.DropDownList ddlLive;
    protected global::System.Web.UI.WebControls.TextBox tbImageUrl;
    protected global::System.Web.UI.WebControls.TextBox tbCaption;
    protected global::System.Web.UI.WebControls.Button btnSavePage;
    protected global::System.Web.UI.WebControls.Button btnPublish;
  }
}
