/*
 * Maps a bundle's export format to its exporter: ZipFileV1 yields a new zip exporter, and any
 * other value throws ArgumentOutOfRangeException, which the export manager records as a failure.
 */
using System;
using CalneDor.CodeGen.Templating.Export.ZipFiles;



namespace CalneDor.CodeGen.Templating.Export
{
    internal static class CodeGenTemplateExporterFactory
    {
       internal static ICodeGenTemplateExporter GetCodeGenTemplateExporter(CodeGenTemplateExportBundle exportBundle)
        {
            if (exportBundle.ExportFormat == CodeGenTemplateExportFormats.ZipFileV1) return new ZipFileCodeGenTemplateV1Exporter();

            throw new ArgumentOutOfRangeException(nameof(CodeGenTemplateExportParameters.ExportFormat), "Logic error; unknown export format requested!");
        }
    }
}
