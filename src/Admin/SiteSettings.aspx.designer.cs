namespace LorsaFen.App.Admin
{
    public partial class SiteSettings
    {
        protected global::LorsaFen.App.Controls.LeftNavigation leftNavigationEdit;
        protected global::System.Web.UI.WebControls.TextBox tbResearcher;
        protected global::System.Web.UI.WebControls.TextBox tbDoctor;
        protected global::System.Web.UI.WebControls.TextBox tbContact;
        protected global::System.Web.UI.WebControls.TextBox tbInfographicMeetingsUrl;
        protected global::System.Web.UI.WebControls.TextBox tbInfographicNewsUrl;
        protected global::System.Web.UI.WebControls.TextBox tbInfographicAwardsUrl;
        protected global::System.Web.UI.WebControls.TextBox tbInfographicInitiativesUrl;
        protected global::System.Web.UI.WebControls.TextBox tbSupportWelvirio;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
