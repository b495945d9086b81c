/*
 * Exposes the request's web root as a public method on the master page.
 */
using LorsaFen.App.Controls;
using LorsaFen.App.Helpers;

namespace LorsaFen.App
{
    public partial class SiteMaster : System.Web.UI.MasterPage
    {
        public string GetWebRoot()
        {
            return Request.GetWebRoot();
        }
    }
}
