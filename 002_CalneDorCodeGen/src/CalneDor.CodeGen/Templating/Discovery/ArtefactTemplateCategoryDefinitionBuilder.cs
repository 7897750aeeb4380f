/*
 * Gathers category definitions from every factory the discoverer returns and orders them so that
 * each category appears after its parent. Codes must be unique across all factories, and a repeat
 * aborts the whole build with an ArgumentException. The ordering places root categories first and
 * then adds children in repeated passes. Any category whose parent never gets placed is dropped
 * with a logged warning.
 */
namespace CalneDor.CodeGen.Templating.Discovery
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CalneDor.CodeGen.Contracts.TemplateSources;
    using CalneDor.Core.Templating;
    using Microsoft.Extensions.Logging;

    /// <summary>
    /// Builds <see cref="ArtefactTemplateCategoryDefinition"/> instances from the
    /// <see cref="IArtefactTemplateCategoryDefinitionFactory" /> implementations supplied by a factory discoverer.
    /// </summary>
    public class ArtefactTemplateCategoryDefinitionBuilder
    {
        private readonly ILogger _logger;
        private readonly IArtefactTemplateCategoryFactoryDiscoverer _factoryDiscoverer;

        /// <summary>
        /// Initialises a new instance of the <see cref="ArtefactTemplateCategoryDefinitionBuilder" /> class.
        /// </summary>
        /// <param name="logger">Logger.</param>
        /// <param name="factoryDiscoverer">Factory discoverer.</param>
        public ArtefactTemplateCategoryDefinitionBuilder(ILogger logger, IArtefactTemplateCategoryFactoryDiscoverer factoryDiscoverer)
        {
            _logger = logger;
            _factoryDiscoverer = factoryDiscoverer;
        }

        /// <summary>
        /// Gets the artefact template category definitions.
        /// </summary>
        /// <returns>
        /// The artefact template category definitions.
        /// </returns>
        public IReadOnlyList<ArtefactTemplateCategoryDefinition> GetCategoryDefinitions()
        {
            IReadOnlyList<IArtefactTemplateCategoryDefinitionFactory> definitionFactories
                = _factoryDiscoverer.GetDefinitionFactories();

            // Keyed by category code with the default case-sensitive comparison, so 'Web' and
            // 'web' count as different codes.
            var retrievedDefinitions
                = new Dictionary<string, ArtefactTemplateCategoryDefinition>(definitionFactories.Count);

            foreach (IArtefactTemplateCategoryDefinitionFactory factory in definitionFactories)
            {
                ArtefactTemplateCategoryDefinition definition = factory.GetDefinition();

                // Checked explicitly so the thrown exception names the duplicate code.
                if (retrievedDefinitions.ContainsKey(definition.ArtefactTemplateCategoryCode))
                {
                    throw new ArgumentException($@"Duplicate template category code identified! '{definition.ArtefactTemplateCategoryCode}'", nameof(definition.ArtefactTemplateCategoryCode));
                }

                retrievedDefinitions.Add(definition.ArtefactTemplateCategoryCode, definition);
            }

            // Only the values go on to sorting, since the dictionary served just to detect
            // duplicate codes.
            return GenerateSortedDefinitionsList(retrievedDefinitions.Values.ToList());
        }

        /// <summary>
        /// Orders definitions so that parents precede their children. Take input [A, C, B], where A
        /// is a root, C's parent is B and B's parent is A. The roots give [A]. Pass one skips C,
        /// because B is not placed yet, and places B. Pass two places C, giving [A, B, C].
        /// </summary>
        private IReadOnlyList<ArtefactTemplateCategoryDefinition> GenerateSortedDefinitionsList(List<ArtefactTemplateCategoryDefinition> retrievedDefinitions)
        {
            // Counts definitions placed in the current pass; starting at 1 lets the loop run its
            // first pass.
            var pass = 1;

            var remainingDefinitions = new List<ArtefactTemplateCategoryDefinition>(retrievedDefinitions);
            var sortedDefinitions = new List<ArtefactTemplateCategoryDefinition>(retrievedDefinitions.Count);

            // Categories with a null, empty or whitespace parent code are roots and keep their
            // input order.
            sortedDefinitions.AddRange(remainingDefinitions.Where(d => string.IsNullOrWhiteSpace(d.ParentArtefactTemplateCategoryCode)));
            var processedCategoryCodes = new HashSet<string>();
            foreach (var definition in sortedDefinitions)
            {
                processedCategoryCodes.Add(definition.ArtefactTemplateCategoryCode);
                remainingDefinitions.Remove(definition);
            }

            // Stops once everything is placed or a full pass places nothing. Any definitions left
            // then have a missing parent, an unplaced parent, or form a cycle.
            while(remainingDefinitions.Count > 0 && pass > 0)
            {
                pass = 0;

                for(var i = 0; i < remainingDefinitions.Count;)
                {
                    ArtefactTemplateCategoryDefinition definition = remainingDefinitions[i];

                    if (processedCategoryCodes.Contains(definition.ParentArtefactTemplateCategoryCode))
                    {
                        sortedDefinitions.Add(definition);
                        processedCategoryCodes.Add(definition.ArtefactTemplateCategoryCode);
                        // The index is not advanced after a removal, because the next definition
                        // has shifted into position i.
                        remainingDefinitions.Remove(definition);
                        pass++;
                    }
                    else
                    {
                        i++;
                    }
                }
            }

            // Each leftover definition is logged and left out of the result, so it is never
            // registered.
            foreach (ArtefactTemplateCategoryDefinition definition in remainingDefinitions)
            {
                _logger.LogWarning("Failed to identify parent artefact template category {parentTemplateCategoryCode}" +
                                  "for category with code '{tenplateCategoryCode}' during registration!\r\n" +
                                  "Category will not be registered.", 
                                  definition.ParentArtefactTemplateCategoryCode, 
                                  definition.ArtefactTemplateCategoryCode);
            }

            return sortedDefinitions;
        }
    }
}
