/*
 * Serializable tree node for artefact set templates, holding id, parent id, name, node type, a
 * selectable flag and a sequence, with child nodes in Children.
 */
using System;
using System.Collections.Generic;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactSetTemplateTreeNodeDTO
    {
        public int NodeId { get; set; }

        public int ParentNodeId { get; set; }

        public string NodeName { get; set; }

        public TemplateTreeNodeTypes NodeType { get; set; }

        public bool IsSelectable { get; set; }

        public int Sequence { get; set; }

        /// <summary>
        /// Empty on construction and replaceable only inside the class, so callers add children to
        /// this list.
        /// </summary>
        public IList<ArtefactSetTemplateTreeNodeDTO> Children { get; private set; } = new List<ArtefactSetTemplateTreeNodeDTO>();
    }
}
