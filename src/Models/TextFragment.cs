/*
 * Holds the text that one page version stores for one text region of its layout.
 */
namespace LorsaFen.App.Models
{
    public class TextFragment
    {
        public virtual int TextFragmentId { get; set; }
        public virtual PageVersion PageVersion { get; set; }
        public virtual TextRegion TextRegion { get; set; }
        public virtual string Text { get; set; }
    }
}
