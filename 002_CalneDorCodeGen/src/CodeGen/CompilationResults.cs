/*
 * Outcome of compiling a template; Result starts as Failure, so a successful compile must set it
 * explicitly.
 */
using System.Collections.Generic;

namespace CalneDor.CodeGen
{
    public class CompilationResults
    {
        public CompilationOutcomes Result { get; set; } = CompilationOutcomes.Failure;
        public IList<CompilationError> CompilationErrors { get; } = new List<CompilationError>();
    }
}
