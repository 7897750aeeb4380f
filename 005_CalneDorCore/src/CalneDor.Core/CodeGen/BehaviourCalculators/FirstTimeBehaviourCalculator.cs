/*
 * Requests generation only while LastGeneratedAt is still DateTime.MinValue, the DateTime default.
 * It therefore answers true until a later time is stored.
 */
using CalneDor.Core.Design;
using System;
using System.Threading.Tasks;

namespace CalneDor.Core.CodeGen.BehaviourCalculators
{
  public class FirstTimeBehaviourCalculator : IBehaviourCalculator
  {
    public Task<bool> RequiresGenerationAsync(ArtefactEdit artefactEdit)
    {
      return Task.FromResult(artefactEdit.LastGeneratedAt <= DateTime.MinValue);
    }
  }
}
