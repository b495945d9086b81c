/*
 * Maps FeedbackItem to the Cms_FeedbackItems table, with FeedbackItemId as its identifier and five
 * plain columns.
 */
using FluentNHibernate.Mapping;


namespace LorsaFen.App.Models.Mappings
{
  public class FeedbackItemMap : ClassMap<FeedbackItem>
  {
    public FeedbackItemMap()
    {
      Table("Cms_FeedbackItems");
      Id(x => x.FeedbackItemId);
      Map(x => x.DidFindInfo);
      Map(x => x.Email);
      Map(x => x.Details);
      Map(x => x.IsActive);
      Map(x => x.SubmittedAt);
    }
  }
}
