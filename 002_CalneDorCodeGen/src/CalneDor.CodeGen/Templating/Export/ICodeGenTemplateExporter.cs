/*
 * Exports a prepared bundle asynchronously and returns the export results.
 */
using System.Threading.Tasks;

namespace CalneDor.CodeGen.Templating.Export
{
    public interface ICodeGenTemplateExporter
    {
        Task<CodeGenTemplateExportResults> ExportBundleAsync(CodeGenTemplateExportBundle exportBundle);
    }
}
