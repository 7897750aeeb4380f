/*
 * Form model for a new design: a required name and the owning system's ID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalneDor.UIOrchestration.Design
{
    public class CreateDesignModel
    {
        public int SystemId { get; set; }

        [Required]
        public string DesignName { get; set; }
    }
}
