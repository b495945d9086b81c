namespace LorsaFen.App.PageLayouts
{
    public partial class OneColumn
    {
        protected global::System.Web.UI.WebControls.Panel pnlView;
        protected global::LorsaFen.App.Controls.PagePublishingControls publishingControls;
        protected global::LorsaFen.App.Controls.PageProtectionControls protectionControls;
        protected global::System.Web.UI.WebControls.Literal titleView;
        protected global::System.Web.UI.WebControls.Literal subtitleView;
        protected global::System.Web.UI.WebControls.Literal bodyTextView;
        protected global::System.Web.UI.WebControls.Panel pnlEdit;
        protected global::System.Web.UI.WebControls.DropDownList ddlPageLayout;
        protected global::System.Web.UI.WebControls.TextBox tbTitle;
        protected global::System.Web.UI.WebControls.TextBox tbSubtitle;
        protected global::System.Web.UI.WebControls.TextBox tbFriendlyUrl;
        protected global::System.Web.UI.WebControls.DropDownList ddlShowInNav;
        protected global::System.Web.UI.WebControls.DropDownList ddlLive;
        protected global::System.Web.UI.WebControls.TextBox tbBodyText;
        protected global::System.Web.UI.WebControls.Button btnSavePage;
        protected global::System.Web.UI.WebControls.Button btnPublish;
    }
}
