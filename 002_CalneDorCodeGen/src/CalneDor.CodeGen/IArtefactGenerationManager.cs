/*
 * Runs an ArtefactGenerationOperation, reporting success as a bool and exposing collected error
 * messages.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.CodeGen
{
    public interface IArtefactGenerationManager
    {
        IReadOnlyList<string> ErrorMessages { get; }

        Task<bool> ManageGenerationAsync(ArtefactGenerationOperation generationOperation);
    }
}
