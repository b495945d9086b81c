/*
 * Maps every Node subclass into the single Cms_Nodes table, using the NodeType column to pick the
 * subclass for each row. Parent references another node through ParentNodeId, and Active is stored
 * as IsActive.
 */
using FluentNHibernate.Mapping;

namespace LorsaFen.App.Models.Mappings
{
    public class NodeMap : ClassMap<Node>
    {
        public NodeMap()
        {
            Table("Cms_Nodes");
            DiscriminateSubClassesOnColumn("NodeType");
            Id(x => x.NodeId);
            References(x => x.Parent).Column("ParentNodeId");
            Map(x => x.Name);
            Map(x => x.Title);
            Map(x => x.FriendlyUrl);
            Map(x => x.ShowInNav);
            Map(x => x.Protected);
            Map(x => x.Position);
            Map(x => x.Live);
            Map(x => x.Active).Column("IsActive");
            Map(x => x.CreatedAt);
            References(x => x.CreatedBy).Column("CreatedByUserId");
            Map(x => x.UpdatedAt);
            References(x => x.UpdatedBy).Column("UpdatedByUserId");
        }
    }
}
