/*
 * Reads one artefact template category definition from a JSON entry in a zip archive each time
 * GetDefinition is called. The entry is located by the stored path and deserialised into the
 * version contract type T. The converter supplied at construction then turns it into the shared
 * ArtefactTemplateCategoryDefinition.
 */
using System.IO;
using System.IO.Compression;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Interchange;

namespace CalneDor.CodeGen.Templating.Discovery.ZipFiles
{
    internal class ArtefactTemplateCategoryDefinitionFactory<T>
        : IArtefactTemplateCategoryDefinitionFactory
    {
        private readonly string _archivePath;
        private readonly string _entryPath;
        private readonly IArtefactTemplateCategoryConverter<T> _artefactTemplateCategoryConverter;

        public ArtefactTemplateCategoryDefinitionFactory(
            string archivePath,
            string entryPath,
            IArtefactTemplateCategoryConverter<T> artefactTemplateCategoryConverter
            )
        {
            _archivePath = archivePath;
            _entryPath = entryPath;
            _artefactTemplateCategoryConverter = artefactTemplateCategoryConverter;
        }

        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            T definition;
            // Opening the archive on every call means no handle is kept between calls, and any
            // change to the archive is seen on the next call.
            using (var zipArchive = ZipFile.OpenRead(_archivePath))
            {
                using (var stream = new StreamReader(zipArchive.GetEntry(_entryPath).Open()))
                {
                    definition = JSONDefinitionSerialiser.Deserialise<T>(stream.ReadToEnd());
                }
            }
            return _artefactTemplateCategoryConverter.ToArtefactTemplateCategoryDefinition(definition);
        }
    }
}
