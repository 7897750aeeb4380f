/*
 * Generates artefacts for a design version id, returning a read-only list of strings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.CodeGen
{
    public interface IDesignVersionGenerationManager
    {
        Task<IReadOnlyList<string>> GenerateArtefactsAsync(int designVersionId);
    }
}
