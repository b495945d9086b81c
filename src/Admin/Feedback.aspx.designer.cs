namespace LorsaFen.App.Admin
{
    public partial class Feedback
    {
        protected global::LorsaFen.App.Controls.LeftNavigation leftNavigationEdit;
        protected global::System.Web.UI.WebControls.Repeater rptFeedback;
    }
}
