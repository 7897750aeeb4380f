/*
 * Runs a template export end to end: the injected builder assembles the bundle, then the exporter
 * chosen by the bundle's format writes it and supplies the results.
 */
using System;
using System.Threading.Tasks;



namespace CalneDor.CodeGen.Templating.Export
{
    public class CodeGenTemplateExportManager
    {
        #region Constructors

        public CodeGenTemplateExportManager(ICodeGenTemplateExportBundleBuilder codeGenTemplateExportBundleBuilder)
        {
            _codeGenTemplateExportBundleBuilder = codeGenTemplateExportBundleBuilder;
        }



        #endregion



        #region Fields

        private readonly ICodeGenTemplateExportBundleBuilder _codeGenTemplateExportBundleBuilder;

        #endregion



        #region Methods

        /// <summary>
        /// Results are created before the try, so a failure in building or exporting still returns
        /// an object; on success they are replaced by the exporter's own results.
        /// </summary>
        public async Task<CodeGenTemplateExportResults> PerformExportAsync(CodeGenTemplateExportParameters exportParameters)
        {
            CodeGenTemplateExportResults results = new CodeGenTemplateExportResults();

            try
            {
                CodeGenTemplateExportBundle exportBundle = await _codeGenTemplateExportBundleBuilder.BuildExportBundleAsync(exportParameters);

                results = await CodeGenTemplateExporterFactory.GetCodeGenTemplateExporter(exportBundle).ExportBundleAsync(exportBundle);
            }
            catch (Exception ex)
            {
                // This also catches an unsupported format thrown by the exporter factory; Outcome
                // stays at its default and only Failures shows the error.
                results.Failures.Add(ex.Message);
            }

            return results;
        }



        #endregion
    }
}
