/*
 * The kinds of node in the site tree: page, section or link.
 */
namespace LorsaFen.App.Helpers
{
    public enum NodeType
    {
        Page,
        Section,
        Link
    }
}
