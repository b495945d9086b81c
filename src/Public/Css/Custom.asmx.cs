/*
 * Serves the CUSTOM_STYLES site setting as a stylesheet.
 */
using System.Web;
using System.Web.Services;
using LorsaFen.App.Helpers;

namespace LorsaFen.App.Public.Css
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Custom : CmsHttpHandler, IHttpHandler, System.Web.SessionState.IReadOnlySessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/css";
            // The setting's text is written as is, with no transformation.
            context.Response.Write(SiteSettings["CUSTOM_STYLES"].Text);
        }

        public bool IsReusable
        {
            get
            {
                // A new handler instance is created for each request.
                return false;
            }
        }
    }
}
