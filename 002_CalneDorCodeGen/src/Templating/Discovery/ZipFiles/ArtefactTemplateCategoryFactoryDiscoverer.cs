/*
 * Lists artefact template category files inside a zip archive and wraps each in a V1 definition
 * factory that loads it later. The archive is opened once here, only to enumerate entries, and is
 * closed before the list is returned.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using CalneDor.CodeGen.Templating.Interchange.Contracts.JSON;

namespace CalneDor.CodeGen.Templating.Discovery.ZipFiles
{
    [Serializable]
    public class ArtefactTemplateCategoryFactoryDiscoverer
        : IArtefactTemplateCategoryFactoryDiscoverer
    {
        private readonly string _archivePath;

        public ArtefactTemplateCategoryFactoryDiscoverer(
            string archivePath
            )
        {
            _archivePath = archivePath;
        }

        public IReadOnlyList<IArtefactTemplateCategoryDefinitionFactory> GetDefinitionFactories()
        {
            var factories = new List<IArtefactTemplateCategoryDefinitionFactory>();
            using (var zipArchive = ZipFile.OpenRead(_archivePath))
            {
                foreach (var entry in zipArchive.Entries)
                {
                    // The "ArtefactTemplates" prefix does not match entries under
                    // "ArtefactSetTemplates", so set-template categories are left to
                    // ArtefactSetTemplateCategoryFactoryDiscoverer. Comparisons are ordinal and
                    // ignore case, so "ArtefactTemplates/Api/ApiCategory.V1.json" matches.
                    if (entry.FullName.StartsWith("ArtefactTemplates", StringComparison.OrdinalIgnoreCase)
                        && entry.FullName.EndsWith("Category.V1.json", StringComparison.OrdinalIgnoreCase)
                        )
                    {
                        var factory = CreateDefinitionFactory("V1", _archivePath, entry.FullName);
                        factories.Add(factory);
                    }
                }
            }
            return factories;
        }

        private IArtefactTemplateCategoryDefinitionFactory CreateDefinitionFactory(
            string version,
            string archivePath,
            string entryPath
            )
        {
            // The only caller passes "V1", so the exception below is reached only if a new caller
            // passes another version.
            if (version.ToUpper() == "V1")
            {
                return new ArtefactTemplateCategoryDefinitionFactory<ArtefactTemplateCategoryV1>(
                            archivePath,
                            entryPath,
                            new ArtefactTemplateCategoryV1Converter()
                            );
            }

            throw new ArgumentOutOfRangeException("Unknown version requested: " + version);
        }
    }
}
