/*
 * Finds artefact set template category files in a zip archive and returns one definition factory
 * per match. The archive is opened here only to list entry names and nothing is parsed. Each
 * factory reopens the archive by path when its definition is requested. Only the V1 format is
 * recognised.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using CalneDor.CodeGen.Templating.Interchange.Contracts.JSON;

namespace CalneDor.CodeGen.Templating.Discovery.ZipFiles
{
    [Serializable]
    public class ArtefactSetTemplateCategoryFactoryDiscoverer
        : IArtefactSetTemplateCategoryFactoryDiscoverer
    {
        private readonly string _archivePath;

        public ArtefactSetTemplateCategoryFactoryDiscoverer(
            string archivePath
            )
        {
            _archivePath = archivePath;
        }

        /// <summary>
        /// Yields an empty list when nothing matches, with factories in the archive's entry order.
        /// </summary>
        public IReadOnlyList<IArtefactSetTemplateCategoryDefinitionFactory> GetDefinitionFactories()
        {
            var factories = new List<IArtefactSetTemplateCategoryDefinitionFactory>();
            using (var zipArchive = ZipFile.OpenRead(_archivePath))
            {
                foreach (var entry in zipArchive.Entries)
                {
                    // Both checks are ordinal, ignore case and run over the full entry path, so
                    // "artefactsettemplates/Web/WebCategory.v1.json" matches. The suffix has no
                    // leading dot, so "SubCategory.V1.json" also qualifies, while entries under
                    // "ArtefactTemplates" never do.
                    if (entry.FullName.StartsWith("ArtefactSetTemplates", StringComparison.OrdinalIgnoreCase)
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

        private IArtefactSetTemplateCategoryDefinitionFactory CreateDefinitionFactory(
            string version,
            string archivePath,
            string entryPath
            )
        {
            // The only caller passes "V1". Because the value is upper-cased first, "v1" would also
            // select the V1 contract and converter.
            if (version.ToUpper() == "V1")
            {
                return new ArtefactSetTemplateCategoryDefinitionFactory<ArtefactSetTemplateCategoryV1>(
                            archivePath,
                            entryPath,
                            new ArtefactSetTemplateCategoryV1Converter()
                            );
            }

            throw new ArgumentOutOfRangeException("Unknown version requested: " + version);
        }
    }
}
