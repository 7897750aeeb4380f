/*
 * Writes a code generation template bundle into a new zip archive at the bundle's export path,
 * refusing to run when a file already exists there. The empty archive is created first, and then
 * four writers add, in a fixed order, artefact templates, artefact template categories, artefact
 * set templates and artefact set template categories, each with its version 1 converter. Each
 * stage collects failures across all its items; the first stage that reports any ends the export
 * with those failures, and Outcome is set to Success only after all four stages report none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

using CalneDor.Core;
using CalneDor.CodeGen.Templating.Interchange.Contracts.JSON;

namespace CalneDor.CodeGen.Templating.Export.ZipFiles
{
    [Serializable]
    internal class ZipFileCodeGenTemplateV1Exporter : ICodeGenTemplateExporter
    {
        public async Task<CodeGenTemplateExportResults> ExportBundleAsync(CodeGenTemplateExportBundle exportBundle)
        {
            var exportResults = new CodeGenTemplateExportResults();
            var failures = new List<string>();

            // Checking first means an existing file is never overwritten; the failure is returned
            // before anything is created on disk.
            if (File.Exists(exportBundle.ExportFilePath))
            {
                exportResults.Failures.Add("Export cannot be performed; a file already exists with this name");
                return exportResults;
            }

            // Opening in Create mode and disposing at once leaves an empty but valid archive at
            // the path, which the writers below are constructed with.
            ZipFile.Open(exportBundle.ExportFilePath, ZipArchiveMode.Create).Dispose();

            // Every stage writes into the same archive, and a failed stage leaves the entries
            // already written in place, since nothing here removes the file.
            failures = await WriteArtefactTemplatesAsync(exportBundle);
            if (failures.Count > 0)
            {
                exportResults.Failures.AddRange(failures);
                return exportResults;
            }

            failures = await WriteArtefactTemplateCategoriesAsync(exportBundle);
            if (failures.Count > 0)
            {
                exportResults.Failures.AddRange(failures);
                return exportResults;
            }

            failures = await WriteArtefactSetTemplatesAsync(exportBundle);
            if (failures.Count > 0)
            {
                exportResults.Failures.AddRange(failures);
                return exportResults;
            }

            failures = await WriteArtefactSetTemplateCategoriesAsync(exportBundle);
            if (failures.Count > 0)
            {
                exportResults.Failures.AddRange(failures);
                return exportResults;
            }

            // Done
            exportResults.Outcome = CodeGenTemplateExportOutcomes.Success;
            return exportResults;
        }

        /// <summary>
        /// One writer serves all artefact template items; failures from every item are gathered
        /// rather than stopping at the first failing item.
        /// </summary>
        private async Task<List<string>> WriteArtefactTemplatesAsync(CodeGenTemplateExportBundle exportBundle)
        {
            var failures = new List<string>();

            var artefactTemplateDefinitionsWriter = new ArtefactTemplateDefinitionsWriter<ArtefactTemplateV1>(exportBundle.ExportFilePath, new ArtefactTemplateV1Converter());
            foreach (var codeGenTemplateItem in exportBundle.ArtefactTemplateItems)
            {
                var currentFailures = await artefactTemplateDefinitionsWriter.WriteTemplateDefinitionsAsync(exportBundle, codeGenTemplateItem);
                failures.AddRange(currentFailures);
            }

            return failures;
        }

        /// <summary>
        /// Walks the same artefact template items as the template stage, passing each one to the
        /// category writer with the V1 category converter.
        /// </summary>
        private async Task<List<string>> WriteArtefactTemplateCategoriesAsync(CodeGenTemplateExportBundle exportBundle)
        {
            var failures = new List<string>();

            var artefactTemplateCategoryDefinitionWriter = new ArtefactTemplateCategoryDefinitionWriter<ArtefactTemplateCategoryV1>(exportBundle.ExportFilePath, new ArtefactTemplateCategoryV1Converter());
            foreach (var codeGenTemplateItem in exportBundle.ArtefactTemplateItems)
            {
                var currentFailures = await artefactTemplateCategoryDefinitionWriter.WriteTemplateCategoryAsync(exportBundle, codeGenTemplateItem);
                failures.AddRange(currentFailures);
            }

            return failures;
        }

        /// <summary>
        /// Covers the set template items, with the V1 set template converter, gathering failures
        /// from each item.
        /// </summary>
        private async Task<List<string>> WriteArtefactSetTemplatesAsync(CodeGenTemplateExportBundle exportBundle)
        {
            var failures = new List<string>();

            var artefactSetTemplateDefinitionsWriter = new ArtefactSetTemplateDefinitionsWriter<ArtefactSetTemplateV1>(exportBundle.ExportFilePath, new ArtefactSetTemplateV1Converter());
            foreach (var codeGenTemplateItem in exportBundle.ArtefactSetTemplateItems)
            {
                var currentFailures = await artefactSetTemplateDefinitionsWriter.WriteTemplateDefinitionsAsync(exportBundle, codeGenTemplateItem);
                failures.AddRange(currentFailures);
            }

            return failures;
        }

        /// <summary>
        /// Walks the same set template items as the previous stage, passing each to the set
        /// category writer and gathering all failures.
        /// </summary>
        private async Task<List<string>> WriteArtefactSetTemplateCategoriesAsync(CodeGenTemplateExportBundle exportBundle)
        {
            var failures = new List<string>();

            var artefactSetTemplateCategoryDefinitionWriter = new ArtefactSetTemplateCategoryDefinitionWriter<ArtefactSetTemplateCategoryV1>(exportBundle.ExportFilePath, new ArtefactSetTemplateCategoryV1Converter());
            foreach (var codeGenTemplateItem in exportBundle.ArtefactSetTemplateItems)
            {
                var currentFailures = await artefactSetTemplateCategoryDefinitionWriter.WriteTemplateCategoryDefinitionAsync(exportBundle, codeGenTemplateItem);
                failures.AddRange(currentFailures);
            }

            return failures;
        }
    }
}
