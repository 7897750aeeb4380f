/*
 * Contract for producing the ordered generation operations of one design version.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.CodeGen
{
    public interface IArtefactGenerationOperationsFactory
    {
        Task<IReadOnlyList<ArtefactGenerationOperation>> CreateArtefactGenerationOperationsAsync(int designVersionId);
    }
}
