/*
 * A persisted banner on a page version holding a name, image, description, and both a target node
 * and a target URL. Its members are virtual to allow NHibernate proxies.
 */
namespace LorsaFen.App.Models
{
    public class InfoBannerFragment
    {
        public virtual int InfoBannerFragmentId { get; set; }
        public virtual PageVersion PageVersion { get; set; }
        public virtual string Name { get; set; }
        public virtual string ImageUrl { get; set; }
        public virtual string Description { get; set; }
        public virtual Node TargetNode { get; set; }
        public virtual string TargetUrl { get; set; }
    }
}
