/*
 * Maps PageVersion to Cms_PageVersions, with its node, creator, updater and publisher stored as
 * foreign keys.
 */
using FluentNHibernate.Mapping;

namespace LorsaFen.App.Models.Mappings
{
    public class PageVersionMap : ClassMap<PageVersion>
    {
        public PageVersionMap()
        {
            Table("Cms_PageVersions");
            Id(x => x.PageVersionId);
            References(x => x.Node).Column("NodeId");
            // Inverse means the fragments own the PageVersionId key, so each fragment must
            // reference this version for the link to be saved.
            HasMany(x => x.TextFragments).Inverse().KeyColumn("PageVersionId");
            Map(x => x.CreatedAt);
            References(x => x.CreatedBy).Column("CreatedByUserId");
            Map(x => x.UpdatedAt);
            References(x => x.UpdatedBy).Column("UpdatedByUserId");
            Map(x => x.PublishedAt);
            References(x => x.PublishedBy).Column("PublishedByUserId");
        }
    }
}
