/*
 * Lists active feedback items in a repeater and lets an admin soft-delete one. OnLoad queries
 * FeedbackItem rows whose IsActive is true and binds them on every request. The delete handler
 * clears the flag on the chosen item, saves it in a transaction and binds the list again. The four
 * helpers pull display strings from each row's bound item for the markup.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using LorsaFen.App.Controls;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;
using NHibernate.Criterion;

namespace LorsaFen.App.Admin
{
    [Authorize]
    public partial class Feedback : CmsPage
    {
        protected override void OnLoad(EventArgs e)
        {
            // This binding also runs on postbacks, and it runs before lbDelete_Click, so a row
            // being deleted still appears in this first binding.
            rptFeedback.DataSource =
                DbSession.CreateCriteria<FeedbackItem>()
                         .Add(Restrictions.Eq("IsActive", true))
                         .List<FeedbackItem>()
                         .ToList();
            rptFeedback.DataBind();
        }

        protected void lbDelete_Click(object sender, EventArgs e)
        {
            var feedbackItemId = (sender as LinkButton).CommandArgument;
            var feedback = DbSession.Get<FeedbackItem>(feedbackItemId.ToInt());
            // Soft delete: the row stays in the table and is only filtered out by the IsActive
            // query.
            feedback.IsActive = false;
            using (var tx = DbSession.BeginTransaction())
            {
                DbSession.Save(feedback);
                tx.Commit();
            }


            // The list is queried again here so the item just deactivated drops out of this
            // response.
            rptFeedback.DataSource =
                DbSession.CreateCriteria<FeedbackItem>()
                         .Add(Restrictions.Eq("IsActive", true))
                         .List<FeedbackItem>()
                         .ToList();
            rptFeedback.DataBind();
        }

        protected string Email(RepeaterItem item)
        {
            var feedbackItem = item.DataItem as FeedbackItem;
            return feedbackItem.Email;
        }

        protected string Details(RepeaterItem item)
        {
            var feedobackItem = item.DataItem as FeedbackItem;
            return feedobackItem.Details;
        }

        protected string Submitted(RepeaterItem item)
        {
            var feedbackItem = item.DataItem as FeedbackItem;
            return feedbackItem.SubmittedAt.ToString("MM/dd/yyyy hh:mm tt");
        }

        protected string FeedbackItemId(RepeaterItem item)
        {
            var feedbackItem = item.DataItem as FeedbackItem;
            return feedbackItem.FeedbackItemId.ToString();
        }
    }
}
