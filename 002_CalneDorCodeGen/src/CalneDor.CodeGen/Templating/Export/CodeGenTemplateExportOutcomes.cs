/*
 * Short-backed export outcomes; a default-initialised value reads as UnknownFailure.
 */
namespace CalneDor.CodeGen.Templating.Export
{
    public enum CodeGenTemplateExportOutcomes : short
    {
        UnknownFailure = 0,
        Success = 1
    }
}
