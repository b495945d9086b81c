/*
 * Maps info banner fragments to the Cms_InfoBannerFragments table, linking each to its page
 * version and target node through foreign key columns beside the plain fields.
 */
using FluentNHibernate.Mapping;
using LorsaFen.App.Models;

namespace LorsaFen.App.Models.Mappings
{
    public class InfoBannerFragmentMap : ClassMap<InfoBannerFragment>
    {
        public InfoBannerFragmentMap()
        {
            Table("Cms_InfoBannerFragments");
            Id(x => x.InfoBannerFragmentId);
            References(x=>x.PageVersion).Column("PageVersionId");
            Map(x => x.Name);
            Map(x => x.ImageUrl);
            Map(x => x.Description);
            References(x => x.TargetNode).Column("TargetNodeId");
            Map(x => x.TargetUrl);
        }
    }
}
