/*
 * A named text area defined by a page layout.
 */
namespace LorsaFen.App.Models
{
    public class TextRegion
    {
        public virtual int TextRegionId { get; set; }
        public virtual PageLayout PageLayout { get; set; }
        public virtual string Name { get; set; }
    }
}
