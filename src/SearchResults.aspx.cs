/*
 * Searches live, active pages and all grants for a query string and shows the two result sets in
 * separate repeaters. Pages match on title, subtitle or the text of any fragment in their current
 * version. Grants match on name or description. The repeater templates call ResultTitle,
 * ResultLink and PageSummaryText for each item. PageSummaryText turns stored HTML into plain text
 * of at most 200 characters.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;
using HtmlAgilityPack;
using NHibernate.Criterion;
using NHibernate.Transform;
using System.Collections.Generic;

namespace LorsaFen.App
{
    public class SearchResults : CmsPage
    {
        protected System.Web.UI.WebControls.Literal ltrResultMessage;
        protected System.Web.UI.WebControls.Repeater rptPageResults;
        protected System.Web.UI.WebControls.Repeater rptGrantResults;

        protected override void OnLoad(EventArgs e)
        {
            var query = Request.QueryString["query"];
            // The % wrappers make each LIKE a contains match; a missing query gives "%%", which
            // matches every row.
            var searchTerm = "%" + query + "%";

            // The inner joins drop pages that have no current version or no fragments. A page with
            // several matching fragments comes back once per fragment, so DistinctRootEntity
            // reduces the list to one entry per page.
            var pageResults = DbSession.CreateCriteria<PageNode>()
                .CreateAlias("CurrentPageVersion", "cpv", NHibernate.SqlCommand.JoinType.InnerJoin)
                .CreateAlias("cpv.TextFragments", "tf", NHibernate.SqlCommand.JoinType.InnerJoin)
                .Add(Restrictions.Disjunction()
                    .Add(Restrictions.Like("Title", searchTerm))
                    .Add(Restrictions.Like("Subtitle", searchTerm))
                    .Add(Restrictions.Like("tf.Text", searchTerm))
                    )
                .Add(Restrictions.Eq("Live", true))
                .Add(Restrictions.Eq("Active", true))
                .SetResultTransformer(Transformers.DistinctRootEntity)
                .List<PageNode>().ToList<PageNode>();

            var grantResults = DbSession.CreateCriteria<Grant>()
                .Add(Restrictions.Disjunction()
                    .Add(Restrictions.Like("Name", searchTerm))
                    .Add(Restrictions.Like("Description", searchTerm))
                )
                .SetResultTransformer(Transformers.DistinctRootEntity)
                .List<Grant>().ToList<Grant>();
              
            // The total is the sum of page and grant matches.
            ltrResultMessage.Text = String.Format("Your search for '{0}' returned {1} result(s).",
                System.Web.HttpUtility.HtmlEncode(query), pageResults.Count + grantResults.Count);
            rptPageResults.DataSource = pageResults;
            rptPageResults.DataBind();
            rptGrantResults.DataSource = grantResults;
            rptGrantResults.DataBind();
        }

        protected string ResultTitle(object item)
        {
          // Page titles are HTML-encoded before output.
          if (item is PageNode)
            return System.Web.HttpUtility.HtmlEncode((item as PageNode).Title);
          else if (item is Grant)
            return (item as Grant).Name;

          return string.Empty;
          
        }

        protected string ResultLink(object item)
        {
          if (item is PageNode)
            return GetViewNodeUrl(item as PageNode);
          else if (item is Grant)
            return "/GrantManager/Default.aspx?grantId=" + (item as Grant).Id;

          return string.Empty;
        }

        /// <summary>
        /// Takes the first text fragment of a page's current version, or a grant's description. It
        /// removes style and script elements, takes the remaining text, collapses whitespace and
        /// shortens the result to a word boundary.
        /// </summary>
        public string PageSummaryText(object item)
        {
            string summary = string.Empty;
            string strippedText = string.Empty;
            PageNode page;
            Grant grant;

            if (item is PageNode)
            {
                page = item as PageNode;
                if (page == null || page.CurrentPageVersion == null) return string.Empty;

                // FirstOrDefault returns null for a version with no fragments, and reading Text
                // then throws; the inner join in the search keeps such pages out of the results.
                summary = new List<TextFragment>(page.CurrentPageVersion.TextFragments).FirstOrDefault().Text;
            }
            else if (item is Grant)
            {
                grant = item as Grant;
                summary = grant.Description;
            }

            // An item that is neither type leaves summary empty, which produces an empty result.
            var doc = new HtmlDocument();
            doc.LoadHtml(summary);

            var nodes = doc.DocumentNode.SelectNodes("//style | //script");
            if (nodes != null)     // It's null if there are no "style" or "script" elements.  
            {
                foreach (HtmlNode node in nodes)
                {
                    // Removing these elements keeps CSS and script source out of InnerText.
                    node.ParentNode.RemoveChild(node);
                }
            }

            // InnerText does not decode entities, so &nbsp; is still literal text here.
            strippedText = doc.DocumentNode.InnerText;

            // replace html space with regular space.
            strippedText = strippedText.Replace("&nbsp;", " ");
            // collapse all white space into a single space.
            strippedText = System.Text.RegularExpressions.Regex.Replace(strippedText, @"\s+", " ");

            int maxLen = 200;
            string finaltext = strippedText;
            bool chopped = false;

            // Example: a text of 250 characters is cut to its first 200 characters. If the last
            // space in those is at index 195, the text becomes 195 characters plus "...", 198 in
            // total.
            if (strippedText.Length > maxLen)
            {
                finaltext = strippedText.Substring(0, maxLen);
                chopped = true;
            }

            if (chopped)
            {
                // want to chop on a white space character so 
                // we don't cut the last word/link off.
                int lastSpace = finaltext.LastIndexOf(" ");
                // Without a space after index 0, the hard cut at 200 characters stays.
                if (lastSpace > 0)
                {
                    finaltext = finaltext.Substring(0, lastSpace);
                }

                // tack on this little suffix if the summary
                // was chopped at maxLen.
                finaltext += "...";
            }

            return finaltext;
        }
    }
}
