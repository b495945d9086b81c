/*
 * Builds a nested ordered-list HTML outline of the active page tree on every load, starting from
 * the one node that has no parent, and puts the finished markup into the ltrNodes literal. OnLoad
 * writes the top level itself and passes each page node to RenderChildren, which recurses down the
 * tree and writes the same item layout at every depth. Each list item carries its node id in a
 * data-id attribute, the encoded title, and a row of empty anchors classed move, inside, above and
 * below, plus expand when the node has children. HtmlTextWriter applies attributes queued by
 * AddAttribute to the next RenderBeginTag, so every attribute call must come directly before the
 * tag it belongs to.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LorsaFen.App.Controls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;
using NHibernate.Criterion;

namespace LorsaFen.App.Admin
{
    [Authorize]
    public class Move : CmsPage
    {
        protected LeftNavigation leftNavigationEdit;
        /// <summary>
        /// Receives the whole generated list as one string at the end of OnLoad.
        /// </summary>
        protected Literal ltrNodes;

        protected override void OnLoad(EventArgs e)
        {
            // Expects exactly one root node: UniqueResult returns null when no node lacks a
            // parent, which makes the next line throw, and fails when several do.
            var doc = DbSession.CreateCriteria(typeof (PageNode))
                .Add(Restrictions.IsNull("Parent"))
                .UniqueResult<PageNode>();

            // Only active PageNode children of the root are listed at the top level; other node
            // kinds are skipped here, though RenderChildren keeps them at deeper levels.
            var roots = doc.Children.Where(x => x is PageNode && x.Active);

            StringWriter sw = new StringWriter();
            var markup = new HtmlTextWriter(sw);

            // The outer list gets no class, and top-level items get no can-drag or last class;
            // only nested lists and items carry those markers.
            markup.RenderBeginTag(HtmlTextWriterTag.Ol);

            // Every item here is a PageNode because of the filter above, so the type tests inside
            // this loop always pass at this level.
            foreach (var n in roots.OrderBy(c => c.Position))
            {
                // Queued for the Li opened below, together with data-id, so a root with children
                // renders as li class="collapsed" data-id="...".
                if (n is PageNode && ((n as PageNode).Children.Count > 0))
                    markup.AddAttribute(HtmlTextWriterAttribute.Class, "collapsed");

                markup.AddAttribute("data-id", n.NodeId.ToString());
                markup.RenderBeginTag(HtmlTextWriterTag.Li);

                // The cf span wraps two spans, the title and the actions, and is closed only after
                // the actions span.
                markup.AddAttribute(HtmlTextWriterAttribute.Class, "cf");
                markup.RenderBeginTag(HtmlTextWriterTag.Span);
                markup.AddAttribute(HtmlTextWriterAttribute.Class, "title");
                markup.RenderBeginTag(HtmlTextWriterTag.Span);
                // The title is HTML-encoded, so a title such as A & B is written as A &amp; B.
                markup.WriteEncodedText(n.Title);
                markup.RenderEndTag();

                markup.AddAttribute(HtmlTextWriterAttribute.Class, "actions");
                markup.RenderBeginTag(HtmlTextWriterTag.Span);

                markup.AddAttribute(HtmlTextWriterAttribute.Class, "move");
                // The javascript:; href keeps the anchor from navigating when clicked.
                markup.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:;");
                markup.RenderBeginTag(HtmlTextWriterTag.A);
                markup.RenderEndTag();

                if (n is PageNode)
                {
                    markup.AddAttribute(HtmlTextWriterAttribute.Class, "inside");
                    markup.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:;");
                    markup.RenderBeginTag(HtmlTextWriterTag.A);
                    markup.RenderEndTag();
                }

                markup.AddAttribute(HtmlTextWriterAttribute.Class, "above");
                markup.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:;");
                markup.RenderBeginTag(HtmlTextWriterTag.A);
                markup.RenderEndTag();

                markup.AddAttribute(HtmlTextWriterAttribute.Class, "below");
                markup.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:;");
                markup.RenderBeginTag(HtmlTextWriterTag.A);
                markup.RenderEndTag();

                if ((n is PageNode) && ((n as PageNode).Children.Count > 0))
                {
                    markup.AddAttribute(HtmlTextWriterAttribute.Class, "expand");
                    markup.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:;");
                    markup.RenderBeginTag(HtmlTextWriterTag.A);
                    markup.RenderEndTag();
                }

                // Closes the actions span; the next end tag closes the cf span.
                markup.RenderEndTag();

                markup.RenderEndTag();

                // The nested list is written inside the still-open Li, before its end tag.
                if (n is PageNode)
                    RenderChildren(n as PageNode, markup);

                markup.RenderEndTag();
            }

            markup.RenderEndTag();

            ltrNodes.Text = sw.ToString();
        }

        /// <summary>
        /// Writes one ol of a node's active children, sorted by Position, and recurses into each
        /// child that is a PageNode. It runs for every PageNode, even one with no children, so a
        /// leaf page still gets an empty ol class="can-drop can-sort" inside its item.
        /// </summary>
        private void RenderChildren(PageNode section, HtmlTextWriter markup)
        {
            // children is a deferred query, so each enumeration, including children.Last() inside
            // the loop, re-runs the filter and sort.
            var children = section.Children.Where(x => x.Active).OrderBy(x => x.Position);

            // Queued for the ol rendered on the next line.
            markup.AddAttribute(HtmlTextWriterAttribute.Class, "can-drop can-sort");

            markup.RenderBeginTag(HtmlTextWriterTag.Ol);
            foreach (var n in children.OrderBy(c => c.Position))
            { 
                // data-id and the class built below are both applied to the Li opened after them.
                markup.AddAttribute("data-id", n.NodeId.ToString());
                 // Collects the item classes: a child with children of its own that is also the
                 // final item gets "collapsed can-drag last", a leaf in the middle gets only
                 // "can-drag".
                 var c = new List<string>();
                if (n is PageNode && ((n as PageNode).Children.Count > 0))
                    c.Add("collapsed");
                c.Add("can-drag");
                // Compares by reference against the final element of the sorted sequence to mark
                // the last sibling.
                if (n == children.Last())
                    c.Add("last");
                markup.AddAttribute(HtmlTextWriterAttribute.Class, string.Join(" ", c.ToArray()));
              
                markup.RenderBeginTag(HtmlTextWriterTag.Li);

                markup.AddAttribute(HtmlTextWriterAttribute.Class, "cf");
                markup.RenderBeginTag(HtmlTextWriterTag.Span);
                markup.AddAttribute(HtmlTextWriterAttribute.Class, "title");
                markup.RenderBeginTag(HtmlTextWriterTag.Span);
                markup.WriteEncodedText(n.Title);
                markup.RenderEndTag();

                markup.AddAttribute(HtmlTextWriterAttribute.Class, "actions");
                markup.RenderBeginTag(HtmlTextWriterTag.Span);

                markup.AddAttribute(HtmlTextWriterAttribute.Class, "move");
                markup.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:;");
                markup.RenderBeginTag(HtmlTextWriterTag.A);
                markup.RenderEndTag();
                
                // Children at this level may be nodes other than PageNode, so the inside link, the
                // expand link and recursion are written only for page nodes.
                if (n is PageNode)
                {
                    markup.AddAttribute(HtmlTextWriterAttribute.Class, "inside");
                    markup.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:;");
                    markup.RenderBeginTag(HtmlTextWriterTag.A);
                    markup.RenderEndTag();
                }

                markup.AddAttribute(HtmlTextWriterAttribute.Class, "above");
                markup.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:;");
                markup.RenderBeginTag(HtmlTextWriterTag.A);
                markup.RenderEndTag();

                markup.AddAttribute(HtmlTextWriterAttribute.Class, "below");
                markup.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:;");
                markup.RenderBeginTag(HtmlTextWriterTag.A);
                markup.RenderEndTag();

                if ((n is PageNode) && ((n as PageNode).Children.Count > 0))
                {
                    markup.AddAttribute(HtmlTextWriterAttribute.Class, "expand");
                    markup.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:;");
                    markup.RenderBeginTag(HtmlTextWriterTag.A);
                    markup.RenderEndTag();
                }

                markup.RenderEndTag();

                markup.RenderEndTag();

                // Recursion depth equals the depth of the tree below this node.
                if (n is PageNode)
                    RenderChildren(n as PageNode, markup);

                markup.RenderEndTag();
            }
            markup.RenderEndTag();
        }
    }
}
