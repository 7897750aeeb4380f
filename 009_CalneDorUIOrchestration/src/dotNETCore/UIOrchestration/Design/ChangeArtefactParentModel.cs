/*
 * Form model for choosing a new parent artefact, plus a list for failure messages.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CalneDor.UIOrchestration.Design
{
    public class ChangeArtefactParentModel
    {
        public List<string> FailureMessages { get; private set; } = new List<string>();

        /// <summary>
        /// Because the range starts at 1, the unset default of 0 fails with this message.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "You must select a parent")]
        public int ParentArtefactId { get; set; }

        public string ParentArtefactName { get; set; }
    }
}
