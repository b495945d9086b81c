namespace LorsaFen.App.Admin.SitePages
{
  public partial class Delete
  {
    protected global::System.Web.UI.WebControls.Label lblPageTitle;
    protected global::System.Web.UI.WebControls.Button btnYes;
    protected global::System.Web.UI.WebControls.Button btnNo;
  }
}
