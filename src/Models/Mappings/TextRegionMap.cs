/*
 * Maps TextRegion to Cms_TextRegions, tying each region to a page layout through PageLayoutId.
 */
using FluentNHibernate.Mapping;

namespace LorsaFen.App.Models.Mappings
{
    public class TextRegionMap : ClassMap<TextRegion>
    {
        public TextRegionMap()
        {
            Table("Cms_TextRegions");
            Id(x => x.TextRegionId);
            References(x => x.PageLayout).Column("PageLayoutId");
            Map(x => x.Name);
        }
    }
}
