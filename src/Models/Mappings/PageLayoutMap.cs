using FluentNHibernate.Mapping;

namespace LorsaFen.App.Models.Mappings
{
    /// <summary>
    /// Maps PageLayout to the Cms_PageLayouts table.
    /// </summary>
    public class PageLayoutMap : ClassMap<PageLayout>
    {
        public PageLayoutMap()
        {
            Table("Cms_PageLayouts");
            Id(x => x.PageLayoutId);
            Map(x => x.Name);
            Map(x => x.Description);
            // Position is stored as a plain column.
            Map(x => x.Position);
            // A layout owns the text regions whose PageLayoutId points to it.
            HasMany(x => x.TextRegions).KeyColumn("PageLayoutId");
        }
    }
}
