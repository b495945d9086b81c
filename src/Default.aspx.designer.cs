namespace LorsaFen.App
{
	public partial class Default
	{
		protected global::System.Web.UI.WebControls.Panel pnlSecurityError;

		protected global::System.Web.UI.WebControls.Panel pnlPageContent;

		protected global::System.Web.UI.WebControls.Panel pnlView;

		protected global::System.Web.UI.WebControls.PlaceHolder phPageLayoutControlView;

		protected global::System.Web.UI.WebControls.Panel pnlEdit;

		protected global::System.Web.UI.WebControls.PlaceHolder phPageLayoutControlEdit;
	}
}
