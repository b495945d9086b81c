using System;
using LorsaFen.App.Helpers;
using NHibernate.Criterion;

namespace LorsaFen.App.Controls
{
    public class Calendar : CmsControl
    {
        protected Models.Calendar CurrentCalendar { get; set; }
        
        protected bool CanEdit
        {
            get
            {
                return SecurityHelpers.IsLoggedInUser(Session);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            int? nodeId = Request.QueryString["node_id"].ToNullableInt();
            var node = DbSession.Get<Models.Node>(nodeId);

            var cal = DbSession.CreateCriteria<Models.Calendar>()
                .Add(Restrictions.Eq("Node.NodeId", nodeId))
                .UniqueResult<Models.Calendar>();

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
