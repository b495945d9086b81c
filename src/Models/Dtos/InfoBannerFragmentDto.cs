/*
 * A flat copy of a banner fragment in which the page version and the target node are carried as
 * integer ids.
 */
namespace LorsaFen.App.Models.Dtos
{
    public class InfoBannerFragmentDto
    {
        public int Id { get; set; }
        public int PageVersionId { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
        public string Description { get; set; }
        public int TargetNodeId { get; set; }
        public string TargetUrl { get; set; }
    }
}
