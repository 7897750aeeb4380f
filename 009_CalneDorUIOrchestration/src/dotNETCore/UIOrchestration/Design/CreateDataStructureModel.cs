/*
 * Form model for a new data structure: a required name, checked by the DataStructureName character
 * set rule, and the chosen template.
 */
using CalneDor.Validation.Core;
using System.ComponentModel.DataAnnotations;

namespace CalneDor.UIOrchestration.Design
{
    public class CreateDataStructureModel
    {
        [Required]
        [CharacterSet("DataStructureName")]
        public string DataStructureName { get; set; }

        public int DataStructureTemplateId { get; set; }
    }
}
