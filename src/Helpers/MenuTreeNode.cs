/*
 * Holds one node of a singly linked chain that runs from a top-level ancestor down to the current
 * page.
 */
using LorsaFen.App.Models;

namespace LorsaFen.App.Helpers {
    
    public class MenuTreeNode {
        public Node SiteNode { get; set; }
        public MenuTreeNode ChildMenuNode { get; set; }
    }
}
