/*
 * Maps Calendar to the Cms_Calendars table.
 */
using FluentNHibernate.Mapping;

namespace LorsaFen.App.Models.Mappings
{
    public class CalendarMap : ClassMap<Calendar>
    {
        public CalendarMap()
        {
            Table("Cms_Calendars");
            Id(x => x.CalendarId);
            // Each calendar links to its CMS node through NodeId.
            References(x => x.Node).Column("NodeId");
            Map(x => x.Title);
            // The events table holds CalendarId as the foreign key.
            HasMany(x => x.Events).KeyColumn("CalendarId");
        }
    }
}
