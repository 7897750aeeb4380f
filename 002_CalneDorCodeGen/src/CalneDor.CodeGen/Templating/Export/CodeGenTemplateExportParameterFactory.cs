/*
 * Creates default export parameters that point at a zip in the temp folder, named Templates_ plus
 * twelve local-time digits; calls within the same second get the same path.
 */
using System;
using System.IO;



namespace CalneDor.CodeGen.Templating.Export
{
    public static class CodeGenTemplateExportParameterFactory
    {
        public static CodeGenTemplateExportParameters CreateDefaultExportParameters()
        {
            string exportFilePath = Path.GetTempPath();

            exportFilePath = Path.Combine(exportFilePath, $"Templates_{DateTime.Now:yyMMddHHmmss}.zip");

            return new CodeGenTemplateExportParameters
            {
                ExportFilePath = exportFilePath
            };
        }
    }
}
