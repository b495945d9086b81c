/*
 * Fluent NHibernate mappings for calendar events, text fragments and page nodes. Each References
 * call maps a many-to-one through the named foreign key column, and each Map call maps a plain
 * column named after its property. PageNode is a discriminated subclass that shares its base
 * class's table.
 */
using FluentNHibernate.Mapping;

namespace LorsaFen.App.Models.Mappings {
    public class CalendarEventMap : ClassMap<CalendarEvent> {
        public CalendarEventMap() {
            Table("Cms_CalendarEvents");

            Id(x => x.CalendarEventId);
            References(x => x.Calendar).Column("CalendarId");
            Map(x => x.Title);
            Map(x => x.FromDateTime);
            Map(x => x.ToDateTime);
            Map(x => x.Description);
            Map(x => x.IsAllDay);
            Map(x => x.CreatedAt);
            References(x => x.CreatedBy).Column("CreatedByUserId");
            Map(x => x.UpdatedAt);
            References(x => x.UpdatedBy).Column("UpdatedByUserId");
        }
    }

    public class TextFragmentMap : ClassMap<TextFragment> {
        public TextFragmentMap() {
            Table("Cms_TextFragments");

            Id(x => x.TextFragmentId);
            References(x => x.PageVersion).Column("PageVersionId");
            References(x => x.TextRegion).Column("TextRegionId");
            // Sets the column length NHibernate uses for this string.
            Map(x => x.Text).Length(8000);
        }
    }
    
    public class PageNodeMap : SubclassMap<PageNode> {
        public PageNodeMap() {
            // Rows whose discriminator holds "PageNode" are loaded as PageNode.
            DiscriminatorValue("PageNode");
            Map(x => x.Subtitle);
            Map(x => x.ImageUrl);
            Map(x => x.ImageCaption);

            // Saving or updating a page node also saves or updates its default page.
            References(x => x.DefaultPage)
                .Cascade.SaveUpdate()
                .Column("DefaultPageNodeId");

            // With Inverse, the child's own parent reference writes ParentNodeId, so adding a node
            // to Children alone does not store the link.
            HasMany(x => x.Children)
                .Inverse()
                .KeyColumn("ParentNodeId");

            References(x => x.CurrentPageVersion).Column("CurrentPageVersionId");
            References(x => x.PageLayout).Column("PageLayoutId");
            HasMany(x => x.Versions)
                .Inverse()
                .KeyColumn("NodeId");
        }
    }
}
