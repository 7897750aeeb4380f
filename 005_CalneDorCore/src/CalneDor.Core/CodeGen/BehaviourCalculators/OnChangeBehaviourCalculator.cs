/*
 * Requests generation when the artefact, or any of its properties, changed after the last
 * generation, judged by the latest UpdatedAt among them.
 */
using CalneDor.Core.Design;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CalneDor.Core.CodeGen.BehaviourCalculators
{
  public class OnChangeBehaviourCalculator : IBehaviourCalculator
  {
    public Task<bool> RequiresGenerationAsync(ArtefactEdit artefactEdit)
    {
      DateTime lastChangedAt = artefactEdit.UpdatedAt;

      // Max throws on an empty sequence, so when there are no properties the artefact's own time
      // is kept.
      if (artefactEdit.ArtefactProperties.Count > 0)
      {
        var lastPropertyChange = artefactEdit.ArtefactProperties.Max(p => p.UpdatedAt);
        if (lastPropertyChange > lastChangedAt)
        {
          lastChangedAt = lastPropertyChange;
        }
      }

      // For example, UpdatedAt 10:00, newest property 10:05 and LastGeneratedAt 10:03 give 10:03 <
      // 10:05, which is true. Equal times give false.
      return Task.FromResult(artefactEdit.LastGeneratedAt < lastChangedAt);
    }
  }
}
