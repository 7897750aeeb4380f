/*
 * Writes each set template of one category into the export zip as a JSON entry, named from the
 * template's normalised name inside the category's folder. Each template is written in its own
 * try, so one failure adds a message and the rest are still written. The returned list holds one
 * message per failed template and is empty when all succeed.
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
    internal class ArtefactSetTemplateDefinitionsWriter<T>
    {
        #region Constructors

        public ArtefactSetTemplateDefinitionsWriter(string exportFilePath, IArtefactSetTemplateConverter<T> definitionConverter)
        {
            _archivePath = exportFilePath;
            _definitionConverter = definitionConverter;
        }

        #endregion



        #region Fields

        private string _archivePath;

        private readonly IArtefactSetTemplateConverter<T> _definitionConverter;

        #endregion



        internal async Task<List<string>> WriteTemplateDefinitionsAsync(CodeGenTemplateExportBundle exportBundle, ArtefactSetTemplateBundleItem bundleItem)
        {
            List<string> results = new List<string>();

            // An item with no set templates writes nothing and returns an empty list.
            foreach (var templateDefinition in bundleItem.ArtefactSetTemplates)
            {
                try
                {
                    await WriteTemplateDefinitionAsync(bundleItem, templateDefinition);
                }
                catch (Exception ex)
                {
                    results.Add($"Error writing template with code '{templateDefinition.ArtefactSetTemplateCode}', {ex.Message}");
                }
            }

            return results;
        }



        private async Task WriteTemplateDefinitionAsync(ArtefactSetTemplateBundleItem bundleItem, Contracts.TemplateSources.ArtefactSetTemplateDefinition templateDefinition)
        {
            var entryPath = CalculateEntryPath(bundleItem, templateDefinition);

            // The converter maps the definition to the interchange type T before it is serialised
            // to JSON.
            var definitionString = JSONDefinitionSerialiser.Serialise(_definitionConverter.FromArtefactSetTemplateDefinition(templateDefinition));

            // The archive is reopened per template in Update mode, so entries written before a
            // later failure stay in the file.
            using (var archive = ZipFile.Open(_archivePath, ZipArchiveMode.Update))
            {
                var entry = archive.CreateEntry(entryPath);
                using (var writer = new StreamWriter(entry.Open()))
                {
                    await writer.WriteAsync(definitionString);
                }
            }
        }



        private string CalculateEntryPath(ArtefactSetTemplateBundleItem bundleItem, Contracts.TemplateSources.ArtefactSetTemplateDefinition templateDefinition)
        {
            string fileName = NameNormaliser.NormaliseName(templateDefinition.ArtefactSetTemplateName);

            string templateFolderFullName = bundleItem.ItemFullName.Replace("\\", "/");

            // For example, normalised name N under full name 'Common\Web\' gives
            // 'ArtefactSetTemplates/Common/Web/N.Template.V1.json', beside that folder's
            // Category.V1.json.
            var entryPath = $"ArtefactSetTemplates/{templateFolderFullName}{fileName}.Template.V1.json";

            return entryPath;
        }
    }
}
