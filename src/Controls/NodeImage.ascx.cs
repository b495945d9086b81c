/*
 * Shows the current page node's image with an optional caption. When the page has no image, it
 * hides both and shows a support link instead. Nothing changes when there is no current node.
 */
using System.Web.UI.WebControls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;

namespace LorsaFen.App.Controls
{
    public class NodeImage : CmsControl
    {
        protected Image image;
        protected Panel divider;
        protected Panel captionBox;
        protected Literal caption;
        protected HyperLink supportWelvirio;
        protected Image supportWelvirioButton;

        protected override void OnLoad(System.EventArgs e)
        {
            // Returning here leaves every child control at the visibility set in its markup.
            if (CmsPage.CurrentNode == null) return;

            // Requires the current node to be a PageNode; the as cast yields null for any other
            // node type.
            var page = CmsPage.CurrentNode as PageNode;

            if (page.ImageUrl.IsNotNullOrEmpty())
            {
                // The stored image path is appended to the web root as is.
                image.ImageUrl = GetWebRoot() + page.ImageUrl;
                image.Visible = true;

                if (page.ImageCaption.IsNotNullOrEmpty())
                {
                    caption.Text = page.ImageCaption;
                    divider.Visible = true;
                    caption.Visible = true;
                }
                else
                {
                    divider.Visible = false;
                    caption.Visible = false;
                }
                supportWelvirio.Visible = false;
            }
            else
            {
                image.Visible = false;
                divider.Visible = false;
                caption.Visible = false;

                // Without a page image, the support link is shown in its place, its target taken
                // from the SUPPORT_WELVIRIO_URL setting.
                supportWelvirio.NavigateUrl = SiteSettings["SUPPORT_WELVIRIO_URL"].Text;
                supportWelvirio.Visible = true;

            }
           
        }
    }
}
