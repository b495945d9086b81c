/*
 * Fills the footer literal from the FOOTER_CONTENT site setting on load.
 */
using System;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;

namespace LorsaFen.App.Controls
{
    public class Footer : CmsControl
    {
        protected System.Web.UI.WebControls.Literal footerContent;

        protected override void OnLoad(EventArgs e)
        {
            footerContent.Text = SiteSettings["FOOTER_CONTENT"].Text;
        }

        /// <summary>
        /// The helpers take object for data binding; anything that is not a Node becomes null and
        /// throws.
        /// </summary>
        protected string GetNodeTitle(object node)
        {
            return (node as Node).Title;
        }

        protected string GetNodeUrl(object node)
        {
            return UrlHelpers.GetWebRoot(Request) + "/Default.aspx?node_id=" + (node as Node).NodeId;
        }
    }
}
