/*
 * Names the node to move and the optional node it goes before, after or inside.
 */
namespace LorsaFen.App.Models.Dtos
{
    public class MoveNodeDto
    {
        public int MoveNodeId { get; set; }
        public int? BeforeNodeId { get; set; }
        public int? AfterNodeId { get; set; }
        public int? InsideNodeId { get; set; }
    }
}
