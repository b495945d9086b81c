namespace LorsaFen.App.PageLayouts
{
  public partial class Homepage
  {
    protected global::System.Web.UI.WebControls.Panel pnlView;
    protected global::LorsaFen.App.Controls.PagePublishingControls publishingControls;
    protected global::LorsaFen.App.Controls.PageProtectionControls protectionControls;
    protected global::System.Web.UI.WebControls.Literal titleView;
    protected global::System.Web.UI.WebControls.Literal subtitleView;
    protected global::System.Web.UI.WebControls.Literal leftTextView;
    protected global::System.Web.UI.WebControls.Literal rightTextView;
    protected global::System.Web.UI.WebControls.HyperLink hlMeetings;
    protected global::System.Web.UI.WebControls.HyperLink hlNews;
    protected global::System.Web.UI.WebControls.HyperLink hlAwards;
    protected global::System.Web.UI.WebControls.HyperLink hlInitiatives;
    protected global::System.Web.UI.WebControls.Panel pnlEdit;
    protected global::System.Web.UI.WebControls.DropDownList ddlPageLayout;
    protected global::System.Web.UI.WebControls.TextBox tbTitle;
    protected global::System.Web.UI.WebControls.TextBox tbSubtitle;
    protected global::System.Web.UI.WebControls.DropDownList ddlShowInNav;
    protected global::System.Web.UI.WebControls.DropDownList ddlLive;
    protected global::System.Web.UI.WebControls.TextBox tbLeftText;
    protected global::System.Web.UI.WebControls.TextBox tbRightText;
    protected global::System.Web.UI.WebControls.Button btnSavePage;
    protected global::System.Web.UI.WebControls.Button btnPublish;
  }
}
