/*
 * Builds an artefact template definition lazily from one JSON entry of a zip archive.
 * GetDefinition reopens the archive on every call, reads the whole entry as text and deserialises
 * it into contract type T. It then hands that object to the stored converter for mapping into
 * ArtefactTemplateDefinition.
 */
using System.IO;
using System.IO.Compression;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Interchange;
using CalneDor.CodeGen.Templating.Interchange.Contracts.JSON;

namespace CalneDor.CodeGen.Templating.Discovery.ZipFiles
{
    internal class ArtefactTemplateDefinitionFactory<T>
        : IArtefactTemplateDefinitionFactory
    {
        private readonly string _archivePath;
        private readonly string _entryPath;
        private readonly IArtefactTemplateConverter<T> _artefactTemplateConverter;

        public ArtefactTemplateDefinitionFactory(
            string archivePath,
            string entryPath,
            IArtefactTemplateConverter<T> artefactTemplateConverter
            )
        {
            _archivePath = archivePath;
            _entryPath = entryPath;
            _artefactTemplateConverter = artefactTemplateConverter;
        }

        public ArtefactTemplateDefinition GetDefinition()
        {
            T definition;
            using (var zipArchive = ZipFile.OpenRead(_archivePath))
            {
                using (var stream = new StreamReader(zipArchive.GetEntry(_entryPath).Open()))
                {
                    definition = JSONDefinitionSerialiser.Deserialise<T>(stream.ReadToEnd());
                }
            }
            // Runs after the reader and archive are disposed, so conversion does not hold the
            // archive open.
            return _artefactTemplateConverter.ToArtefactTemplateDefinition(definition);
        }
    }
}
