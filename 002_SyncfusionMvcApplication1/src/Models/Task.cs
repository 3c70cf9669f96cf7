/*
 * Plain data class for one task: id, status, summary, type, priority, tags, assignee and image
 * URL, with a nullable estimate and rank.
 */
namespace SyncfusionMvcApplication1.Models
{
    public partial class Task
    {
        public int Id { get; set; }
        public string Status { get; set; }
        public string Summary { get; set; }
        public string Type { get; set; }
        public string Priority { get; set; }
        public string Tags { get; set; }
        public string Assignee { get; set; }
        public double? Estimate { get; set; }
        public string ImgUrl { get; set; }
        public int? RankId { get; set; }
    }
}
