namespace LorsaFen.App
{
    public partial class SiteMaster
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::LorsaFen.App.Controls.Header header;
        protected global::LorsaFen.App.Controls.TopNavigation topNavigation;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
        protected global::LorsaFen.App.Controls.Footer footerText;
    }
}
