/*
 * Produces an artefact set template definition on demand from one JSON entry of a zip archive. The
 * paths and converter are stored at construction. GetDefinition opens the archive afresh on each
 * call, deserialises the named entry into contract type T, and converts the result to the shared
 * ArtefactSetTemplateDefinition.
 */
using System.IO;
using System.IO.Compression;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Interchange;
using CalneDor.CodeGen.Templating.Interchange.Contracts.JSON;

namespace CalneDor.CodeGen.Templating.Discovery.ZipFiles
{
    internal class ArtefactSetTemplateDefinitionFactory<T>
        : IArtefactSetTemplateDefinitionFactory
    {
        private readonly string _archivePath;
        private readonly string _entryPath;
        private readonly IArtefactSetTemplateConverter<T> _artefactSetTemplateConverter;

        public ArtefactSetTemplateDefinitionFactory(
            string archivePath,
            string entryPath,
            IArtefactSetTemplateConverter<T> artefactSetTemplateConverter
            )
        {
            _archivePath = archivePath;
            _entryPath = entryPath;
            _artefactSetTemplateConverter = artefactSetTemplateConverter;
        }

        public ArtefactSetTemplateDefinition GetDefinition()
        {
            T definition;
            using (var zipArchive = ZipFile.OpenRead(_archivePath))
            {
                using (var stream = new StreamReader(zipArchive.GetEntry(_entryPath).Open()))
                {
                    definition = JSONDefinitionSerialiser.Deserialise<T>(stream.ReadToEnd());
                }
            }
            // The converter receives only the deserialised object, since the archive has already
            // been closed by this point.
            return _artefactSetTemplateConverter.ToArtefactSetTemplateDefinition(definition);
        }
    }
}
