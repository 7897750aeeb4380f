/*
 * Contract for obtaining the calculator that matches a GenerationBehaviours value.
 */
using CalneDor.Core.Design;

namespace CalneDor.Core.CodeGen.BehaviourCalculators
{
  public interface IBehaviourCalculatorFactory
  {
    IBehaviourCalculator GetBehaviourCalculator(GenerationBehaviours generationBehaviour);
  }
}
