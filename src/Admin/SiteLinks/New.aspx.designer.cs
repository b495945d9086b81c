namespace LorsaFen.App.Admin.SiteLinks
{
	public partial class New
	{
		protected global::System.Web.UI.WebControls.TextBox tbTitle;

		protected global::System.Web.UI.WebControls.TextBox tbUrl;

		protected global::System.Web.UI.WebControls.Button btnSave;
	}
}
