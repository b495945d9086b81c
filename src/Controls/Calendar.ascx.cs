using System;
using LorsaFen.App.Helpers;
using NHibernate.Criterion;

namespace LorsaFen.App.Controls
{
    public class Calendar : CmsControl
    {
        protected Models.Calendar CurrentCalendar { get; set; }
        
        /// <summary>
        /// Any logged-in user may edit, with no check against this calendar's node.
        /// </summary>
        protected bool CanEdit
        {
            get
            {
                return SecurityHelpers.IsLoggedInUser(Session);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // A page being added has no node, so no calendar yet; otherwise the page's own node,
            // whether it was reached by node_id or by its friendly URL.
            if (CmsPage.PageMode == ContentPageMode.Add) return;
            var node = CmsPage.CurrentNode;
            int? nodeId = node.NodeId;

            // At most one calendar is expected per node. UniqueResult throws if the query finds
            // more than one.
            var cal = DbSession.CreateCriteria<Models.Calendar>()
                .Add(Restrictions.Eq("Node.NodeId", nodeId))
                .UniqueResult<Models.Calendar>();

            // The first visit to a page creates its calendar, titled after the node, and saves it
            // straight away.
            if (cal == null)
            {
                cal = new Models.Calendar();
                cal.Node = node;
                cal.Title = node.Title;

                using (var transaction = DbSession.BeginTransaction())
                {
                    DbSession.Save(cal);
                    transaction.Commit();
                }
            }

            CurrentCalendar = cal;
        }
    }
}
