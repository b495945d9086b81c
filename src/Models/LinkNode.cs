/*
 * A node in the site tree that holds a URL and a link target.
 */
namespace LorsaFen.App.Models
{
    public class LinkNode : Node
    {
        public virtual string Url { get; set; }
        public virtual string Target { get; set; }
    }
}
