/*
 * Two generation results starting at 1; the default 0 names neither.
 */
namespace CalneDor.CodeGen
{
    public enum GenerationOutcomes
    {
        Success = 1,
        Failure = 2
    }
}
