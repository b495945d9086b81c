namespace LorsaFen.App.Controls
{
  public partial class Header
  {
    protected global::System.Web.UI.WebControls.HyperLink prirariaLink;
    protected global::System.Web.UI.WebControls.HyperLink homeLink;
    protected global::System.Web.UI.WebControls.Image customImage;
    protected global::System.Web.UI.WebControls.TextBox tbSearch;
    protected global::System.Web.UI.WebControls.HyperLink researcherLink;
    protected global::System.Web.UI.WebControls.HyperLink doctorLink;
    protected global::System.Web.UI.WebControls.HyperLink contactLink;
  }
}
