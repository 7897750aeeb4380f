/*
 * Serializable tree node for browsing artefact set templates by category; each node has an id, a
 * parent id, a display name, a node type, a selectable flag, a sequence and an artefact type.
 */
using System;
using System.Collections.Generic;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactSetTemplateCategoryTreeNodeDTO
    {
        public int NodeId { get; set; }

        public int ParentNodeId { get; set; }

        public string NodeName { get; set; }

        public TemplateTreeNodeTypes NodeType { get; set; }

        public bool IsSelectable { get; set; }

        public int Sequence { get; set; }

        /// <summary>
        /// Nodes that are never given a type count as Item.
        /// </summary>
        public ArtefactTypes ArtefactType { get; set; } = ArtefactTypes.Item;

        public IList<ArtefactSetTemplateCategoryTreeNodeDTO> Children { get; private set; } = new List<ArtefactSetTemplateCategoryTreeNodeDTO>();
    }
}
