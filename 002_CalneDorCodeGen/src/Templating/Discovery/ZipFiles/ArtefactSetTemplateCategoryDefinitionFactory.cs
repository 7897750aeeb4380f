/*
 * Loads one artefact set template category definition from a JSON entry in a zip archive. The
 * archive and entry paths are fixed at construction. Each GetDefinition call reopens the archive,
 * deserialises the entry text into the version-specific contract type T, and passes that object to
 * the injected converter, which builds the shared definition model.
 */
using System.IO;
using System.IO.Compression;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Interchange;

namespace CalneDor.CodeGen.Templating.Discovery.ZipFiles
{
    internal class ArtefactSetTemplateCategoryDefinitionFactory<T>
        : IArtefactSetTemplateCategoryDefinitionFactory
    {
        private readonly string _archivePath;
        private readonly string _entryPath;
        private readonly IArtefactSetTemplateCategoryConverter<T> _artefactSetTemplateCategoryConverter;

        public ArtefactSetTemplateCategoryDefinitionFactory(
            string archivePath,
            string entryPath,
            IArtefactSetTemplateCategoryConverter<T> artefactSetTemplateCategoryConverter
            )
        {
            _archivePath = archivePath;
            _entryPath = entryPath;
            _artefactSetTemplateCategoryConverter = artefactSetTemplateCategoryConverter;
        }

        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            T definition;
            using (var zipArchive = ZipFile.OpenRead(_archivePath))
            {
                // The whole entry is read into one string before deserialising. Both the reader
                // and the archive are disposed before conversion starts.
                using (var stream = new StreamReader(zipArchive.GetEntry(_entryPath).Open()))
                {
                    definition = JSONDefinitionSerialiser.Deserialise<T>(stream.ReadToEnd());
                }
            }
            return _artefactSetTemplateCategoryConverter.ToArtefactSetTemplateCategoryDefinition(definition);
        }
    }
}
