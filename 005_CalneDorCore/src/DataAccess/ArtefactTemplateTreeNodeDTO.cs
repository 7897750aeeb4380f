using System;
using System.Collections.Generic;

namespace CalneDor.Core.Templating.DataAccess
{
    /// <summary>
    /// Data transport object to act as bridge between database table and CSLA object to load artefact template tree node.
    /// </summary>
    [Serializable]
    public class ArtefactTemplateTreeNodeDTO
    {
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load/update node id.
        /// </summary>
        public Int32 NodeId { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load/update parent node id.
        /// </summary>
        public Int32 ParentNodeId { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load/update node name.
        /// </summary>
        public String NodeName { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load/update node type.
        /// </summary>
        public TemplateTreeNodeTypes NodeType { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load/update artefact type.
        /// </summary>
        public ArtefactTypes ArtefactType { get; set; } = ArtefactTypes.Item;
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load/update requires data structure flag.
        /// </summary>
        public Boolean RequiresDataStructure { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load/update is enabled flag.
        /// </summary>
        public Boolean IsEnabled { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load/update is selectable flag.
        /// </summary>
        public Boolean IsSelectable { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load/update sequence number.
        /// </summary>
        public Int32 Sequence { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load/update children nodes collection.
        /// </summary>
        public IList<ArtefactTemplateTreeNodeDTO> Children { get; private set; } = new List<ArtefactTemplateTreeNodeDTO>();
    }
}
