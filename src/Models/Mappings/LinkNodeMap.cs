/*
 * Maps LinkNode as a subclass of Node.
 */
using FluentNHibernate.Mapping;

namespace LorsaFen.App.Models.Mappings
{
    public class LinkNodeMap : SubclassMap<LinkNode>
    {
        public LinkNodeMap()
        {
            // Rows whose discriminator is "LinkNode" load as LinkNode.
            DiscriminatorValue("LinkNode");
            Map(x => x.Url);
            Map(x => x.Target);
        }
    }
}
