/*
 * A calculator that requests generation for every artefact, without reading anything from the
 * edit.
 */
using CalneDor.Core.Design;
using System.Threading.Tasks;

namespace CalneDor.Core.CodeGen.BehaviourCalculators
{
  public class AlwaysBehaviourCalculator : IBehaviourCalculator
  {
    public Task<bool> RequiresGenerationAsync(ArtefactEdit artefactEdit)
    {
      return Task.FromResult(true);
    }
  }
}
