/*
 * Routes a request to a page at a fixed virtual path and hands the route values to that page
 * through HttpContext.Items.
 */
using System.Web;
using System.Web.Compilation;
using System.Web.Routing;

namespace LorsaFen.App.Helpers
{
    public class CustomRouteHandler : IRouteHandler
    {
        public CustomRouteHandler(string virtualPath)
        {
            VirtualPath = virtualPath;
        }

        public string VirtualPath { get; private set; }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            // BuildManager compiles or loads the page and fails if its type is not assignable to
            // CmsPage; each call creates a new instance.
            IHttpHandler handler = BuildManager.CreateInstanceFromVirtualPath(VirtualPath, typeof(CmsPage)) as IHttpHandler;

            // Copying runs before the handler executes, so the page can read each route value by
            // its key.
            foreach (var value in requestContext.RouteData.Values)
            {
                requestContext.HttpContext.Items[value.Key] = value.Value;
            }

            return handler;
        }
    }
}
