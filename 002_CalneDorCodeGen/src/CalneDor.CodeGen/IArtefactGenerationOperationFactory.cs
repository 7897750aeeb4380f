/*
 * Creates an ArtefactGenerationOperation for an artefact id using the cascaded string properties
 * passed in.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.CodeGen
{
    public interface IArtefactGenerationOperationFactory
    {
        Task<ArtefactGenerationOperation> CreateArtefactGenerationOperationAsync(int artefactId, IReadOnlyDictionary<string, string> cascadedProperties);
    }
}
