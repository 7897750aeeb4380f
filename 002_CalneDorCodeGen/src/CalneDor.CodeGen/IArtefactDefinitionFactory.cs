/*
 * Builds an Artefact asynchronously from either a stored artefact id or an ArtefactEdit, each time
 * given the ancestor properties as a string-to-string map.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CalneDor.Core.CodeGen;
using CalneDor.Core.Design;

namespace CalneDor.CodeGen
{
    public interface IArtefactDefinitionFactory
    {
        Task<Artefact> CreateArtefactAsync(int artefactId, IReadOnlyDictionary<string, string> ancestorProperties);

        Task<Artefact> CreateArtefactAsync(ArtefactEdit artefactEdit, IReadOnlyDictionary<string, string> ancestorProperties);
    }
}
