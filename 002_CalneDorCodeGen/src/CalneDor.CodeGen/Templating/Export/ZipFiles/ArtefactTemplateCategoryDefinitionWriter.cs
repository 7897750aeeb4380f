/*
 * Writes one template category's definition into the export zip as a JSON entry. The injected
 * converter maps the definition to the interchange type T; it is then serialised and placed under
 * a folder path built from the category's full name. Any error is caught and returned as a message
 * naming the category code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using CalneDor.CodeGen.Templating.Interchange;



namespace CalneDor.CodeGen.Templating.Export.ZipFiles
{
    [Serializable]
    internal class ArtefactTemplateCategoryDefinitionWriter<T>
    {
        #region Constructors

        public ArtefactTemplateCategoryDefinitionWriter(string exportFilePath, IArtefactTemplateCategoryConverter<T> definitionConverter)
        {
            _archivePath = exportFilePath;
            _definitionConverter = definitionConverter;
        }

        #endregion



        #region Fields

        private string _archivePath;

        private readonly IArtefactTemplateCategoryConverter<T> _definitionConverter;

        #endregion



        /// <summary>
        /// Returns an empty list on success or a single message on failure. The archive is opened
        /// in Update mode, which creates the file if needed, and is disposed right after the entry
        /// is written, which commits it.
        /// </summary>
        internal async Task<List<string>> WriteTemplateCategoryAsync(CodeGenTemplateExportBundle exportBundle, ArtefactTemplateBundleItem bundleItem)
        {
            var results = new List<string>();

            try
            {
                var entryPath = CalculateEntryPath(exportBundle, bundleItem);

                var definitionString = JSONDefinitionSerialiser.Serialise(_definitionConverter.FromArtefactTemplateCategoryDefinition(bundleItem.CategoryDefinition));

                // A fresh open per call lets the other writers use the same file in turn.
                using (var archive = ZipFile.Open(_archivePath, ZipArchiveMode.Update))
                {
                    var entry = archive.CreateEntry(entryPath);

                    using (var writer = new StreamWriter(entry.Open()))
                    {
                        await writer.WriteAsync(definitionString);
                    }
                }
            }
            catch (Exception ex)
            {
                results.Add($"Error writing category with code '{bundleItem.CategoryDefinition.ArtefactTemplateCategoryCode}', {ex.Message}");
            }
            
            return results;
        }



        private string CalculateEntryPath(CodeGenTemplateExportBundle exportBundle, ArtefactTemplateBundleItem bundleItem)
        {
            // For example, full name 'Common\Web\' gives
            // 'ArtefactTemplates/Common/Web/Category.V1.json'; the trailing backslash becomes the
            // folder separator.
            string categoryZipFolderFullName = bundleItem.ItemFullName.Replace("\\", "/");

            return $"ArtefactTemplates/{categoryZipFolderFullName}Category.V1.json";
        }
    }
}
