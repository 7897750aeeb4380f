/*
 * One generation's outcome, text and errors; Result starts as Failure, so success must be set
 * explicitly.
 */
using System.Collections.Generic;

namespace CalneDor.CodeGen
{
    public class GenerationResults
    {
        public GenerationOutcomes Result { get; set; } = GenerationOutcomes.Failure;
        public string GeneratedText { get; set; }
        public IList<GenerationError> GenerationErrors { get; } = new List<GenerationError>();
    }
}
