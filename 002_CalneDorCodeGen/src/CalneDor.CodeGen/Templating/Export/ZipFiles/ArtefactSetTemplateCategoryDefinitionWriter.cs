/*
 * Writes one set-template category's definition into the export zip as a JSON entry. The injected
 * converter turns the category definition into the interchange type T, which is then serialised
 * and stored under a folder path that mirrors the category's full name. Errors are caught and
 * returned as messages rather than thrown.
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
    internal class ArtefactSetTemplateCategoryDefinitionWriter<T>
    {
        #region Constructors

        public ArtefactSetTemplateCategoryDefinitionWriter(string exportFilePath, IArtefactSetTemplateCategoryConverter<T> definitionConverter)
        {
            _archivePath = exportFilePath;
            _definitionConverter = definitionConverter;
        }

        #endregion



        #region Fields

        private string _archivePath;

        private readonly IArtefactSetTemplateCategoryConverter<T> _definitionConverter;

        #endregion



        /// <summary>
        /// Returns an empty list on success or one message on failure. The archive is opened in
        /// Update mode, which creates the file if it is absent, and is disposed after the entry, so
        /// each call commits its own entry.
        /// </summary>
        internal async Task<List<string>> WriteTemplateCategoryDefinitionAsync(CodeGenTemplateExportBundle exportBundle, ArtefactSetTemplateBundleItem bundleItem)
        {
            var results = new List<string>();

            try
            {
                var entryPath = CalculateEntryPath(exportBundle, bundleItem);

                var definitionString = JSONDefinitionSerialiser.Serialise(_definitionConverter.FromArtefactSetTemplateCategoryDefinition(bundleItem.CategoryDefinition));

                // Opening the file here, rather than holding it open, lets other writers share the
                // same path between calls.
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
                results.Add($"Error writing template with code '{bundleItem.CategoryDefinition.ArtefactSetTemplateCategoryCode}', {ex.Message}");
            }

            return results;
        }



        private string CalculateEntryPath(CodeGenTemplateExportBundle exportBundle, ArtefactSetTemplateBundleItem bundleItem)
        {
            // Full names end in a backslash, so for example 'Common\Web\' becomes
            // 'ArtefactSetTemplates/Common/Web/Category.V1.json'.
            string categoryZipFolderFullName = bundleItem.ItemFullName.Replace("\\", "/");

            return $"ArtefactSetTemplates/{categoryZipFolderFullName}Category.V1.json";
        }
    }
}
