/*
 * Describes one artefact to create from a template, plus the property overrides and child
 * artefacts that follow it.
 */
using System;
using System.Collections.Generic;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class ArtefactCreationOperation
    {
        public int ParentArtefactId { get; set; }
        public int DataStructureId { get; set; }
        public int ArtefactTemplateId { get; set; }
        public string ArtefactNameTemplate { get; set; }
        public bool EditDuringCreation { get; set; }
        /// <summary>
        /// Set by ArtefactCreationManager when the operation is initialised, then replaced with the
        /// saved result.
        /// </summary>
        public ArtefactEdit Artefact { get; set; }
        public IList<ArtefactPropertyOverrideOperation> PropertyOverrideOperations { get; private set; } = new List<ArtefactPropertyOverrideOperation>();
        public IList<ArtefactCreationOperation> ChildCreationOperations { get; private set; } = new List<ArtefactCreationOperation>(25);
    }
}
