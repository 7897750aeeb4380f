/*
 * Maps each GenerationBehaviours value to a new calculator that decides whether an artefact needs
 * generating. Alias members share numeric values, so OnlyOnce, AfterEachChange and AlwaysGenerate
 * reach the same cases as their targets.
 */
using CalneDor.Core.Design;
using System;

namespace CalneDor.Core.CodeGen.BehaviourCalculators
{
  public class BehaviourCalculatorFactory : IBehaviourCalculatorFactory
  {
    public IBehaviourCalculator GetBehaviourCalculator(GenerationBehaviours generationBehaviour)
    {
      switch (generationBehaviour)
      {
        case GenerationBehaviours.Never:
          return new NeverBehaviourCalculator();

        case GenerationBehaviours.FirstTimeOnly:
          return new FirstTimeBehaviourCalculator();

        case GenerationBehaviours.RegenerateOnce:
          return new RegenerateOnceBehaviourCalculator();

        case GenerationBehaviours.OnChange:
          return new OnChangeBehaviourCalculator();

        case GenerationBehaviours.Always:
          return new AlwaysBehaviourCalculator();
      }

      // Any numeric value outside the five handled ones reaches this line, for example a cast such
      // as (GenerationBehaviours)5.
      throw new ArgumentOutOfRangeException(nameof(generationBehaviour), $"Logic error; unknown behaviour requested: '{generationBehaviour}'");
    }
  }
}
