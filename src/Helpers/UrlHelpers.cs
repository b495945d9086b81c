/*
 * Builds the application-relative URLs for viewing, adding, editing, moving, duplicating and
 * deleting CMS nodes. Each URL starts with GetWebRoot and ends with the id of the node passed in
 * as a query value. Pages are viewed and edited through Default.aspx, whose page_mode parameter
 * selects add or edit. Links and sections use the admin pages under SiteLinks and SiteSections.
 */
using System.Web;
using LorsaFen.App.Models;

namespace LorsaFen.App.Helpers
{
    public static class UrlHelpers
    {
        /// <summary>
        /// Trims the trailing slash so it can be followed by a path. For example, an
        /// ApplicationPath of "/" becomes "", which gives "/Default.aspx?..."; "/cms" stays "/cms".
        /// </summary>
        public static string GetWebRoot(this HttpRequest request)
        {
            return request.ApplicationPath.TrimEnd('/');
        }

        public static string GetViewNodeUrl(HttpRequest request, Node node)
        {
            // Any node that is not a PageNode is cast to LinkNode; a node of another type throws
            // InvalidCastException.
            if (node is PageNode) return GetWebRoot(request) + "/Default.aspx?node_id=" + node.NodeId;
            else return ((LinkNode) node).Url;
        }

        public static string GetAddPageBelowUrl(HttpRequest request, Node parent)
        {
            // The new page goes below the parent node; the page itself has no id yet.
            return GetWebRoot(request) + "/Default.aspx?page_mode=add" + "&parent_id=" + parent.NodeId;
        }

        public static string GetAddLinkBelowUrl(HttpRequest request, Node parent)
        {
            return GetWebRoot(request) + "/Admin/SiteLinks/New.aspx?parent_id=" + parent.NodeId;
        }

        public static string GetAddSectionBelowUrl(HttpRequest request, Node parent)
        {
            return GetWebRoot(request) + "/Admin/SiteSections/New.aspx?parent_id=" + parent.NodeId;
        }

        public static string GetEditPageUrl(HttpRequest request, Node page)
        {
            return GetWebRoot(request) + "/Default.aspx?page_mode=edit&node_id=" + page.NodeId;
        }

        public static string GetEditLinkUrl(HttpRequest request, Node link)
        {
            return GetWebRoot(request) + "/Admin/SiteLinks/Edit.aspx?node_id=" + link.NodeId;
        }

        public static string GetEditSectionUrl(HttpRequest request, Node section)
        {
            return GetWebRoot(request) + "/Admin/SiteSections/Edit.aspx?node_id=" + section.NodeId;
        }

        public static string GetMovePageUrl(HttpRequest request, Node page)
        {
            // Pages and sections share one Move page and differ only in which node id they pass.
            return GetWebRoot(request) + "/Admin/Move.aspx?node_id=" + page.NodeId;
        }

        public static string GetMoveSectionUrl(HttpRequest request, Node section)
        {
            return GetWebRoot(request) + "/Admin/Move.aspx?node_id=" + section.NodeId;
        }

        public static string GetDuplicatePageUrl(HttpRequest request, Node page)
        {
            // Uses a single Admin page rather than a folder per node type.
            return GetWebRoot(request) + "/Admin/Duplicate.aspx?node_id=" + page.NodeId;
        }

        public static string GetDeletePageUrl(HttpRequest request, Node page)
        {
            return GetWebRoot(request) + "/Admin/SitePages/Delete.aspx?node_id=" + page.NodeId;
        }

        public static string GetDeleteLinkUrl(HttpRequest request, Node link)
        {
            return GetWebRoot(request) + "/Admin/SiteLinks/Delete.aspx?node_id=" + link.NodeId;
        }

        public static string GetDeleteSectionUrl(HttpRequest request, Node section)
        {
            return GetWebRoot(request) + "/Admin/SiteSections/Delete.aspx?node_id=" + section.NodeId;
        }
    }
}
