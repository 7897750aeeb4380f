/*
 * Discovers artefact template files in a zip archive and produces one lazily loading V1 definition
 * factory per matching entry. Only entry names are inspected during discovery. The files
 * themselves are read when each factory's GetDefinition is called.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Interchange;
using CalneDor.CodeGen.Templating.Interchange.Contracts.JSON;

namespace CalneDor.CodeGen.Templating.Discovery.ZipFiles
{
    [Serializable]
    public class ArtefactTemplateFactoryDiscoverer
        : IArtefactTemplateFactoryDiscoverer
    {
        private readonly string _archivePath;

        public ArtefactTemplateFactoryDiscoverer(
            string archivePath
            )
        {
            _archivePath = archivePath;
        }

        /// <summary>
        /// Returns an empty list if nothing matches. A missing or unreadable archive makes
        /// ZipFile.OpenRead throw here.
        /// </summary>
        public IReadOnlyList<IArtefactTemplateDefinitionFactory> GetDefinitionFactories()
        {
            var factories = new List<IArtefactTemplateDefinitionFactory>();
            using (var zipArchive = ZipFile.OpenRead(_archivePath))
            {
                foreach (var entry in zipArchive.Entries)
                {
                    // Requires the "ArtefactTemplates" prefix and the ".Template.V1.json" suffix,
                    // compared ordinally and ignoring case. The prefix test is not bounded by a
                    // folder separator, so "ArtefactTemplatesOld/X.Template.V1.json" also
                    // qualifies, while set-template entries do not.
                    if (entry.FullName.StartsWith("ArtefactTemplates", StringComparison.OrdinalIgnoreCase)
                        && entry.FullName.EndsWith(".Template.V1.json", StringComparison.OrdinalIgnoreCase)
                        )
                    {
                        var factory = CreateDefinitionFactory("V1", _archivePath, entry.FullName);
                        factories.Add(factory);
                    }
                }
            }
            return factories;
        }

        private IArtefactTemplateDefinitionFactory CreateDefinitionFactory(
            string version,
            string archivePath,
            string entryPath
            )
        {
            // Selects the V1 contract type and converter. "V1" is the only known version and the
            // only value passed in.
            if (version.ToUpper() == "V1")
            {
                return new ArtefactTemplateDefinitionFactory<ArtefactTemplateV1>(
                            archivePath,
                            entryPath,
                            new ArtefactTemplateV1Converter()
                            );
            }

            throw new ArgumentOutOfRangeException("Unknown version requested: " + version);
        }
    }
}
