/*
 * Builds a CodeGenTemplateExportBundle asynchronously from the given export parameters.
 */
using System.Threading.Tasks;

namespace CalneDor.CodeGen.Templating.Export
{
    public interface ICodeGenTemplateExportBundleBuilder
    {
        Task<CodeGenTemplateExportBundle> BuildExportBundleAsync(CodeGenTemplateExportParameters exportParameters);
    }
}
