/*
 * Two compilation results numbered from 1, so default 0 matches neither.
 */
namespace CalneDor.CodeGen
{
    public enum CompilationOutcomes
    {
        Success = 1,
        Failure = 2
    }
}
