/*
 * Writes each template of one category into the export zip as two entries: a JSON definition and
 * the template text as a .txt file, both named from the normalised template name within the
 * category's folder. Before serialising, the definition's ArtefactTemplatePath is set to the text
 * entry's path, so the JSON points at its text inside the archive. Failures are caught per
 * template and returned as messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using CalneDor.CodeGen.Templating.Interchange;
using CalneDor.Core.Templating;



namespace CalneDor.CodeGen.Templating.Export.ZipFiles
{
    [Serializable]
    internal class ArtefactTemplateDefinitionsWriter<T>
    {
        #region Constructors

        public ArtefactTemplateDefinitionsWriter(string exportFilePath, IArtefactTemplateConverter<T> definitionConverter)
        {
            _archivePath = exportFilePath;
            _definitionConverter = definitionConverter;
        }

        #endregion



        #region Fields

        private string _archivePath;

        private readonly IArtefactTemplateConverter<T> _definitionConverter;

        #endregion



        internal async Task<List<string>> WriteTemplateDefinitionsAsync(CodeGenTemplateExportBundle exportBundle, ArtefactTemplateBundleItem bundleItem)
        {
            List<string> results = new List<string>();

            // A failure on one template adds a message naming its code, and the loop goes on to
            // the next.
            foreach (var exportDefinition in bundleItem.ArtefactTemplates)
            {
                try
                {
                    await WriteTemplateDefinitionAsync(bundleItem, exportDefinition);
                }
                catch (Exception ex)
                {
                    results.Add($"Error writing template with code '{exportDefinition.TemplateDefinition.ArtefactTemplateCode}', {ex.Message}");
                }
            }

            return results;
        }



        private async Task WriteTemplateDefinitionAsync(ArtefactTemplateBundleItem bundleItem, ArtefactTemplateAndTextDefinition exportDefinition)
        {
            string definitionEntryPath = CalculateDefinitionEntryPath(bundleItem, exportDefinition.TemplateDefinition);

            string templateEntryPath = CalculateTemplateEntryPath(bundleItem, exportDefinition.TemplateDefinition);

            // This changes the definition object held by the bundle itself, and it must come
            // before serialisation for the path to appear in the JSON.
            exportDefinition.TemplateDefinition.ArtefactTemplatePath = templateEntryPath;

            string definitionString = JSONDefinitionSerialiser.Serialise(_definitionConverter.FromArtefactTemplateDefinition(exportDefinition.TemplateDefinition));

            // One open of the archive covers both entries, and disposing it commits them.
            using (var archive = ZipFile.Open(_archivePath, ZipArchiveMode.Update))
            {
                var entry = archive.CreateEntry(definitionEntryPath);
                using (var writer = new StreamWriter(entry.Open()))
                {
                    await writer.WriteAsync(definitionString);
                }

                entry = archive.CreateEntry(templateEntryPath);
                // The text is written as UTF-16 (Encoding.Unicode), while the JSON above uses the
                // StreamWriter default of UTF-8.
                using (var writer = new StreamWriter(entry.Open(), System.Text.Encoding.Unicode))
                {
                    await writer.WriteAsync(exportDefinition.TemplateText);
                }
            }
        }



        private string CalculateDefinitionEntryPath(ArtefactTemplateBundleItem bundleItem, Contracts.TemplateSources.ArtefactTemplateDefinition templateDefinition)
        {
            string fileName = NameNormaliser.NormaliseName(templateDefinition.ArtefactTemplateName);

            string templateFolderFullName = bundleItem.ItemFullName.Replace("\\", "/");

            // For example, normalised name N under 'Common\Web\' gives
            // 'ArtefactTemplates/Common/Web/N.Template.V1.json'.
            var entryPath = $"ArtefactTemplates/{templateFolderFullName}{fileName}.Template.V1.json";

            return entryPath;
        }



        private string CalculateTemplateEntryPath(ArtefactTemplateBundleItem bundleItem, Contracts.TemplateSources.ArtefactTemplateDefinition templateDefinition)
        {
            string fileName = NameNormaliser.NormaliseName(templateDefinition.ArtefactTemplateName);

            string templateFolderFullName = bundleItem.ItemFullName.Replace("\\", "/");

            // Uses the same folder and name as the definition but ends in '.txt', for example
            // 'ArtefactTemplates/Common/Web/N.txt'.
            var entryPath = $"ArtefactTemplates/{templateFolderFullName}{fileName}.txt";

            return entryPath;
        }
    }
}
