namespace LorsaFen.App.Controls
{
  public partial class TopNavigation
  {
    protected global::System.Web.UI.WebControls.Repeater mainNav;
  }
}
