using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace SyncfusionMvcApplication1.Models
{
    /// <summary>
    /// The Range rule accepts an Id from 0 to int.MaxValue, so 0 passes and only negative values
    /// fail validation.
    /// </summary>
    public class EditableTask
    {
               /// <summary>
        /// Gets or sets the value of task ID. 
        /// </summary>

        [Range(0, int.MaxValue, ErrorMessage = "Id must be greater than 0.")]
        public int Id { get; set; }
        /// <summary>
        /// Gets or sets the value of Status. 
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Gets or sets the value of summary. 
        /// </summary>
        public string Summary { get; set; }
        /// <summary>
        /// Gets or sets the value of Type. 
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Gets or sets the value of Priority. 
        /// </summary>
        public string Priority { get; set; }
        /// <summary>
        /// Gets or sets the value of Tags. 
        /// </summary>
        public string Tags { get; set; }
        /// <summary>
        /// Gets or sets the value of Assignee. 
        /// </summary>
        public string Assignee { get; set; }
        /// <summary>
        /// Gets or sets the value of Estimate. 
        /// </summary>
        public float Estimate { get; set; }
        /// <summary>
        /// Gets or sets the value of ImgUrl. 
        /// </summary>
        public string ImgUrl { get; set; }
        
        /// <summary>
        /// RankId has no range rule, so any int passes validation.
        /// </summary>
        public int RankId { get; set; }

    }
}
