namespace LorsaFen.App.Controls
{
  public partial class PagePublishingControls
  {
    protected global::System.Web.UI.WebControls.PlaceHolder unpublishedMessage;
    protected global::System.Web.UI.WebControls.PlaceHolder publishedMessage;
    protected global::System.Web.UI.WebControls.Button editButton;
    protected global::System.Web.UI.WebControls.Button publishButton;
  }
}
