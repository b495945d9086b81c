/*
 * Base page for the CMS that, before other page events, checks access, reads the page mode and
 * works out which node the request is for. OnPreInit does this in order. First, a page marked with
 * AuthorizeAttribute redirects to AccessError.aspx when no one is logged in. Then page_mode is
 * parsed. Then CurrentNode comes from node_id, else from a friendly-URL path held in the request
 * items, else from the DEFAULT_PAGE_NODE_ID setting. All queries use the NHibernate session kept
 * in the request items.
 */
using System.Web;
using System.Web.UI;
using LorsaFen.App.Models;
using NHibernate;
using NHibernate.Criterion;
using System.Linq;
using System.Collections.Generic;

namespace LorsaFen.App.Helpers
{
    public class CmsPage : Page
    {
        /// <summary>
        /// Returns the session stored earlier in the request under this key; the cast yields null
        /// when nothing was stored.
        /// </summary>
        protected ISession DbSession
        {
            get
            {
                return (ISession)HttpContext.Current.Items["NHibernateSession"];
            }
        }

        private SettingsCollection _siteSettings;

        public ContentPageMode PageMode { get; private set; }
        public Node CurrentNode { get; private set; }
        public Node ParentNode { get; private set; }


        public event VersionSavedHandler VersionSaved;

        protected string GetWebRoot()
        {
            return UrlHelpers.GetWebRoot(Request);
        }

        protected string GetViewNodeUrl(Node node)
        {
            return UrlHelpers.GetViewNodeUrl(Request, node);
        }

        protected string GetAddPageBelowUrl(Node parent)
        {
            return UrlHelpers.GetAddPageBelowUrl(Request, parent);
        }

        protected string GetAddSectionBelowUrl(Node parent)
        {
            return UrlHelpers.GetAddSectionBelowUrl(Request, parent);
        }

        protected string GetEditPageUrl(Node page)
        {
            return UrlHelpers.GetEditPageUrl(Request, page);
        }

        protected string GetEditSectionUrl(Node section)
        {
            return UrlHelpers.GetEditSectionUrl(Request, section);
        }

        protected string GetMovePageUrl(Node page)
        {
            return UrlHelpers.GetMovePageUrl(Request, page);
        }

        protected string GetMoveSectionUrl(Node section)
        {
            return UrlHelpers.GetMoveSectionUrl(Request, section);
        }

        protected string GetDuplicatePageUrl(Node page)
        {
            return UrlHelpers.GetDuplicatePageUrl(Request, page);
        }

        protected string GetDeletePageUrl(Node page)
        {
            return UrlHelpers.GetDeletePageUrl(Request, page);
        }

        protected string GetDeleteSectionUrl(Node section)
        {
            return UrlHelpers.GetDeleteSectionUrl(Request, section);
        }

        private Node _selectedNode;
        /// <summary>
        /// Ancestor of CurrentNode that sits directly below the root node, the one with no parent.
        /// For C whose parent is B whose parent is root A, the loop adds C and B, stops at A, and
        /// Last gives B. When CurrentNode is null or is itself the root, the result stays null and
        /// is recomputed on every read.
        /// </summary>
        public Node SelectedNode
        {
            get
            {
                if (_selectedNode == null)
                {
                    if ((CurrentNode != null) && (CurrentNode.Parent != null))
                    {
                        List <Node> path = new List<Node>();
                        for (Node node = CurrentNode; node.Parent != null; node = node.Parent)
                        {
                            path.Add(node);
                        }
                        _selectedNode = path.Last();
                    }                   
                }
                return _selectedNode;
            }
        }

        public SettingsCollection SiteSettings
        {
            get
            {
                // Loads every SiteSetting row in one query on first use and keeps the collection
                // for the rest of this page instance.
                if (_siteSettings == null) _siteSettings = new SettingsCollection(DbSession.CreateCriteria<SiteSetting>().List<SiteSetting>());
                return _siteSettings;
            }
        }

        protected override void OnPreInit(System.EventArgs e)
        {
            base.OnPreInit(e);
            var attributes = this.GetType().GetCustomAttributes(true);
            // Only the exact attribute type matches, so a subclass of AuthorizeAttribute is not
            // found here.
            AuthorizeAttribute authorizeAttribute = attributes.FirstOrDefault(x => x.GetType() == typeof(AuthorizeAttribute)) as AuthorizeAttribute;
            if ((authorizeAttribute != null) && SecurityHelpers.GetLoggedInUser(Session) == null) Response.Redirect(GetWebRoot() + "/AccessError.aspx");

            // Without page_mode the mode keeps its default value; any value other than ADD or
            // EDIT, in any letter case, gives View.
            if (!string.IsNullOrEmpty(Request.QueryString["page_mode"]))
            {
                if (Request.QueryString["page_mode"].ToUpper() == "ADD")
                    PageMode = ContentPageMode.Add;
                else if (Request.QueryString["page_mode"].ToUpper() == "EDIT")
                    PageMode = ContentPageMode.Edit;
                else
                    PageMode = ContentPageMode.View;
            }

            // An explicit node_id wins, then a friendly-URL path; the homepage setting is the
            // fallback both when there is no path and when the path matches no node.
            var homepageNodeId = SiteSettings["DEFAULT_PAGE_NODE_ID"].Integer;
            if (!string.IsNullOrEmpty(Request.QueryString["node_id"]))
                CurrentNode = DbSession.Get<Node>(Request.QueryString["node_id"].ToInt());
            else if (HttpContext.Current.Items["fragment"] != null)
            {
                // needs to lookup to see if it exists
                List<string> fragments = HttpContext.Current.Items["fragment"].ToString().Split('/').Reverse().ToList();
                // The path was reversed so the deepest segment comes first; "about/team" becomes
                // [team, about].
                Node node = NodeFromFragment(fragments);
                if (node != null)
                {
                    CurrentNode = node;
                }
                else
                {
                    CurrentNode = DbSession.Get<Node>(homepageNodeId);
                }
            }
            else
                CurrentNode = DbSession.Get<Node>(homepageNodeId);

            if (!string.IsNullOrEmpty(Request.QueryString["parent_id"]))
                ParentNode = DbSession.Get<Node>(Request.QueryString["parent_id"].ToInt());
        }

        protected void OnVersionSaved(PageVersion version)
        {
            if (VersionSaved != null) VersionSaved(this, version);
        }

        /// <summary>
        /// Finds a node whose friendly URL is the first fragment and whose parents carry the
        /// following fragments in order. One query loads every node whose FriendlyUrl is any of the
        /// fragments, and these are grouped per fragment ignoring case.
        /// </summary>
        protected Node NodeFromFragment(List<string> fragments)
        {
            List<Node> nodes = DbSession.CreateCriteria<Node>().Add(Restrictions.In("FriendlyUrl", fragments.ToArray())).List<Node>().ToList();
            var sortedNodes = new Dictionary<string, List<Node>>();
            foreach (var fragment in fragments)
            {
                sortedNodes[fragment] = nodes.Where(m => m.FriendlyUrl.Equals(fragment, System.StringComparison.InvariantCultureIgnoreCase)).ToList();
            }

            // the first attempts at finding a parent
            Node foundNode = null;
            // Each candidate for the deepest segment is tried, and the first whose parents match
            // every later fragment is returned, otherwise null; nodes above the last fragment are
            // not examined.
            foreach (Node start in sortedNodes[fragments[0]])
            {
                Node heldMatch = start;
                foreach (string fragment in fragments.Skip(1))
                {
                    // The predicate reads heldMatch before the assignment, so it tests against the
                    // previous node's parent; with [team, about], a team node is kept only if its
                    // parent is in the about list.
                    heldMatch = sortedNodes[fragment].FirstOrDefault(m => heldMatch.Parent != null && m.NodeId == heldMatch.Parent.NodeId);
                    if (heldMatch == null)
                    {
                        break;
                    }
                }
                if (heldMatch != null)
                {
                    foundNode = start;
                    break;
                }
            }
            return foundNode;
        }
    }
}
