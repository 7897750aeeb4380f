using System.Collections.Generic;

namespace CalneDor.Core.Design
{
    /// <summary>
    /// A read-only list of artefact tree nodes; the root of an artefact tree, or the children of one of its nodes.
    /// </summary>
    public interface IArtefactTreeNodes : IReadOnlyList<IArtefactTreeNode>
    {
    }
}
