/*
 * Contract for deciding, asynchronously, whether a given artefact edit needs generating.
 */
using CalneDor.Core.Design;
using System.Threading.Tasks;

namespace CalneDor.Core.CodeGen.BehaviourCalculators
{
  public interface IBehaviourCalculator
  {
    Task<bool> RequiresGenerationAsync(ArtefactEdit artefactEdit);
  }
}
