/*
 * Builds the left navigation menu as an HTML string and puts it in ltrMenu. OnLoad walks up from
 * CmsPage.CurrentNode to the ancestor just below the root and links the nodes into a MenuTreeNode
 * chain from that ancestor down to the current node. It then writes a section-title list for the
 * ancestor. RenderCurrentLevel lists each level's visible children and descends only along the
 * chain, so only the current branch is expanded. ChildIsVisible filters nodes, and RenderEditMenu
 * adds edit links for logged-in users.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;

namespace LorsaFen.App.Controls {
    public class LeftNavigation : CmsControl {
        protected Literal ltrMenu;
        protected PlaceHolder adminNav;
        protected HyperLink moveLink;
        protected HyperLink siteSettingsLink;
        protected HyperLink templateAndStyles;
        protected HyperLink logoutLink;

        protected override void OnLoad(EventArgs e) {
            // This is set before the null-node check, so the admin area follows the login state
            // even when no menu is drawn.
            if(Session.IsLoggedInUser()) adminNav.Visible = true;
            else adminNav.Visible = false;

            if(CmsPage.CurrentNode == null) return;

            var tempNode = CmsPage.CurrentNode;
            var menuChain = new MenuTreeNode { SiteNode = tempNode };
            var currentParent = tempNode;

            var currentMenuTreeNode = new MenuTreeNode {SiteNode = tempNode};
            // Each pass wraps the chain in the next parent up and stops once that parent's own
            // parent is null. For root > A > B > C with C current, the chain becomes A→B→C and
            // currentParent ends at A. If the current node is the root or a direct child of it,
            // the loop does not run and the chain holds only the current node.
            while(currentParent.Parent != null && currentParent.Parent.Parent != null) {
                currentMenuTreeNode = new MenuTreeNode {
                    SiteNode = currentParent.Parent,
                    ChildMenuNode = currentMenuTreeNode
                };
                currentParent = currentParent.Parent;
            }

            // Child URLs are built by appending friendly-URL segments to this base, e.g. /about
            // then /about/team. A child without a friendly URL adds nothing and links through
            // GetViewNodeUrl instead, and its descendants build on the unchanged base.
            var parentUrl = GetWebRoot();
            if(currentParent.FriendlyUrl.IsNotNullOrEmpty())
                parentUrl += "/" + currentParent.FriendlyUrl;

            var sb = new StringWriter();
            var menuMarkup = new HtmlTextWriter(sb);
            // HtmlTextWriter holds attributes added before RenderBeginTag and attaches them to
            // that next tag, so each AddAttribute must come right before the tag it belongs to.
            menuMarkup.AddAttribute(HtmlTextWriterAttribute.Class, "top-level");
            menuMarkup.RenderBeginTag(HtmlTextWriterTag.Ul);
            menuMarkup.AddAttribute(HtmlTextWriterAttribute.Class, "section-title");
            menuMarkup.RenderBeginTag(HtmlTextWriterTag.Li);
            if(currentParent.FriendlyUrl.IsNotNullOrEmpty())
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, parentUrl);
            else menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, GetViewNodeUrl(currentMenuTreeNode.SiteNode));
            menuMarkup.RenderBeginTag(HtmlTextWriterTag.A);
            menuMarkup.WriteEncodedText(currentMenuTreeNode.SiteNode.Title);
            menuMarkup.RenderEndTag();
            RenderEditMenu(currentMenuTreeNode.SiteNode, menuMarkup);
            menuMarkup.RenderEndTag();
            menuMarkup.RenderEndTag();

            // The chain head's children are written as a second list after the section-title list,
            // starting at level 1.
            RenderCurrentLevel(currentMenuTreeNode, menuMarkup, parentUrl, 1);

            ltrMenu.Text = sb.ToString();
        }

        private void RenderCurrentLevel(MenuTreeNode menuTreeNode, HtmlTextWriter menuMarkup, string parentUrl, int level) {
            // Only the first level gets the top-level class; deeper lists get an empty class
            // attribute.
            menuMarkup.AddAttribute(HtmlTextWriterAttribute.Class, level == 1 ? "top-level" : String.Empty);
            menuMarkup.RenderBeginTag(HtmlTextWriterTag.Ul);

            // Children are listed only for page nodes. Any other node reached here, such as a
            // link, is written as a single active entry in the else branch.
            if(menuTreeNode.SiteNode is PageNode) {
                // Nodes that fail ChildIsVisible are dropped before the remaining children are
                // sorted by ascending Position.
                var children = (menuTreeNode.SiteNode as PageNode).Children.Where(x => ChildIsVisible(x)).OrderBy(x => x.Position);
                foreach(var child in children) {
                    var url = parentUrl;
                    if(child.FriendlyUrl.IsNotNullOrEmpty()) url += "/" + child.FriendlyUrl;

                    // Only the child that is the next node in the chain can be marked active and
                    // expanded; its siblings are written flat.
                    if(menuTreeNode.ChildMenuNode != null && child.NodeId == menuTreeNode.ChildMenuNode.SiteNode.NodeId) {
                        // Active goes on the current node itself, or on its parent when the next
                        // chain node has ShowInNav false. With chain A→B→C and C current, B stays
                        // plain at level 1 and C is marked active at level 2.
                        if(menuTreeNode.ChildMenuNode.ChildMenuNode == null || !menuTreeNode.ChildMenuNode.ChildMenuNode.SiteNode.ShowInNav)
                            menuMarkup.AddAttribute(HtmlTextWriterAttribute.Class, "active");
                        menuMarkup.RenderBeginTag(HtmlTextWriterTag.Li);
                        if(child.FriendlyUrl.IsNotNullOrEmpty()) menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, url);
                        else menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, GetViewNodeUrl(child));
                        menuMarkup.RenderBeginTag(HtmlTextWriterTag.A);
                        menuMarkup.WriteEncodedText(child.Title);
                        menuMarkup.RenderEndTag();
                        RenderEditMenu(child, menuMarkup);
                        menuMarkup.RenderEndTag();

                        // The nested list is written after the closing li, so it follows the item
                        // as a sibling instead of sitting inside it. It receives the child's URL
                        // and the next level number.
                        if(menuTreeNode.ChildMenuNode != null && ChildIsVisible(menuTreeNode.ChildMenuNode.SiteNode))
                            RenderCurrentLevel(menuTreeNode.ChildMenuNode, menuMarkup, url, level + 1);
                    } else {
                        menuMarkup.RenderBeginTag(HtmlTextWriterTag.Li);
                        if(child.FriendlyUrl.IsNotNullOrEmpty()) menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, url);
                        else menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, GetViewNodeUrl(child));
                        menuMarkup.RenderBeginTag(HtmlTextWriterTag.A);
                        menuMarkup.WriteEncodedText(child.Title);
                        menuMarkup.RenderEndTag();
                        RenderEditMenu(child, menuMarkup);
                        menuMarkup.RenderEndTag();
                    }
                }
            } else {
                // this is the case where the current node is a link
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Class, "active");
                menuMarkup.RenderBeginTag(HtmlTextWriterTag.Li);
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, GetViewNodeUrl(menuTreeNode.SiteNode));
                menuMarkup.RenderBeginTag(HtmlTextWriterTag.A);
                menuMarkup.WriteEncodedText(menuTreeNode.SiteNode.Title);
                menuMarkup.RenderEndTag();
                RenderEditMenu(menuTreeNode.SiteNode, menuMarkup);
                menuMarkup.RenderEndTag();
            }

            menuMarkup.RenderEndTag();
        }

        private bool ChildIsVisible(Node node) {
            // Inactive nodes are never shown. Nodes that are not live or not in navigation are
            // shown only to a logged-in system administrator. Any logged-in user who gets past
            // those checks sees the node regardless of protection.
            if(node.Active) {
                if(!node.Live && (!Session.IsLoggedInUser() || !Session.GetLoggedInUser().IsSystemAdministrator)) return false;
                if(!node.ShowInNav && (!Session.IsLoggedInUser() || !Session.GetLoggedInUser().IsSystemAdministrator)) return false;
                if(Session.IsLoggedInUser()) return true;
                // For anonymous visitors, a node is hidden when its direct parent's Protected flag
                // is set; after that, page and link nodes are shown and other node types are not.
                if(node.Parent.Protected && !Session.IsLoggedInUser()) return false;
                if(node is PageNode || node is LinkNode) return true;
                if(node is PageNode && (node as PageNode).CurrentPageVersion != null) return true;
            }

            return false;
        }

        private void RenderEditMenu(Node node, HtmlTextWriter menuMarkup) {
            // Anonymous visitors get no edit controls.
            if(Session.GetLoggedInUser() == null) return;

            // Page nodes get an empty trigger span plus an edit-menu span with add-page, add-link,
            // edit and delete links. Link nodes get only edit and delete links, and other node
            // types get nothing.
            if(node is PageNode) {
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Class, "edit-menu-trigger");
                menuMarkup.RenderBeginTag(HtmlTextWriterTag.Span);
                menuMarkup.RenderEndTag();
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Class, "edit-menu");
                menuMarkup.RenderBeginTag(HtmlTextWriterTag.Span);
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, GetAddPageBelowUrl(node));
                menuMarkup.RenderBeginTag(HtmlTextWriterTag.A);
                menuMarkup.Write("Add Page Below");
                menuMarkup.RenderEndTag();
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, GetAddLinkBelowUrl(node));
                menuMarkup.RenderBeginTag(HtmlTextWriterTag.A);
                menuMarkup.Write("Add Link Below");
                menuMarkup.RenderEndTag();
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, GetEditPageUrl(node));
                menuMarkup.RenderBeginTag(HtmlTextWriterTag.A);
                menuMarkup.Write("Edit Page");
                menuMarkup.RenderEndTag();
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, GetDeletePageUrl(node));
                menuMarkup.RenderBeginTag(HtmlTextWriterTag.A);
                menuMarkup.Write("Delete Page");
                menuMarkup.RenderEndTag();
                menuMarkup.RenderEndTag();
            } else if(node is LinkNode) {
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Class, "edit-menu-trigger");
                menuMarkup.RenderBeginTag(HtmlTextWriterTag.Span);
                menuMarkup.RenderEndTag();
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Class, "edit-menu");
                menuMarkup.RenderBeginTag(HtmlTextWriterTag.Span);
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, GetEditLinkUrl(node));
                menuMarkup.RenderBeginTag(HtmlTextWriterTag.A);
                menuMarkup.Write("Edit Link");
                menuMarkup.RenderEndTag();
                menuMarkup.AddAttribute(HtmlTextWriterAttribute.Href, GetDeleteLinkUrl(node));
                menuMarkup.RenderBeginTag(HtmlTextWriterTag.A);
                menuMarkup.Write("Delete Link");
                menuMarkup.RenderEndTag();
                menuMarkup.RenderEndTag();
            }
        }
    }
}
