/*
 * Describes one template batch: its descriptive fields, the parent and data structure ids that
 * ArtefactCreationManager copies to each top-level operation, and those operations in template
 * order.
 */
using System;
using System.Collections.Generic;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class ArtefactBatchCreationOperation
    {
        public string BatchName { get; set; }
        public string BatchDescription { get; set; }
        public bool RequiresParent { get; set;  }
        public bool RequiresDataStructure { get; set;  }
        public int ParentArtefactId { get; set; }
        public int DataStructureId { get; set; }
        public IList<ArtefactCreationOperation> CreationOperations { get; private set; }  = new List<ArtefactCreationOperation>(50);
    }
}
