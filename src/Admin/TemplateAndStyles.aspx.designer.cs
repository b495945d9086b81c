namespace LorsaFen.App.Admin
{
    public partial class TemplateAndStyles
    {
        protected global::LorsaFen.App.Controls.LeftNavigation leftNavigationEdit;
        protected global::System.Web.UI.WebControls.TextBox tbHeaderImage;
        protected global::System.Web.UI.WebControls.TextBox tbFooterContent;
        protected global::System.Web.UI.WebControls.TextBox tbCustomStyles;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
