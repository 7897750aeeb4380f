/*
 * Collects set template category definitions from every discovered factory and returns them
 * ordered so that each parent comes before its children. Category codes must be unique across all
 * factories, or the build throws. Definitions whose parent chain never reaches a root are logged
 * as warnings and left out of the result, so the caller can register the list front to back with
 * each parent already in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Extensions.Logging;

using CalneDor.Core.Templating;

using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Templating.Discovery
{
    public class ArtefactSetTemplateCategoryDefinitionBuilder
    {
        private readonly ILogger _logger;
        private readonly IArtefactSetTemplateCategoryFactoryDiscoverer _factoryDiscoverer;

        public ArtefactSetTemplateCategoryDefinitionBuilder(ILogger logger, IArtefactSetTemplateCategoryFactoryDiscoverer factoryDiscoverer)
        {
            _logger = logger;
            _factoryDiscoverer = factoryDiscoverer;
        }

        public IReadOnlyList<ArtefactSetTemplateCategoryDefinition> GetCategoryDefinitions()
        {
            var definitionFactories = _factoryDiscoverer.GetDefinitionFactories();

            // Keyed by category code so a duplicate is caught on insert; the capacity is the
            // factory count because each factory yields one definition.
            var retrievedDefinitions = new Dictionary<string, ArtefactSetTemplateCategoryDefinition>(definitionFactories.Count);
            foreach (var definitionFactory in definitionFactories)
            {
                var definition = definitionFactory.GetDefinition();
                // A repeated code stops the whole build with ArgumentException rather than letting
                // one definition silently replace another.
                if (retrievedDefinitions.ContainsKey(definition.ArtefactSetTemplateCategoryCode))
                {
                    throw new ArgumentException($"Duplicate set template category code identified! '{definition.ArtefactSetTemplateCategoryCode}'", nameof(definition.ArtefactSetTemplateCategoryCode));
                }

                retrievedDefinitions.Add(definition.ArtefactSetTemplateCategoryCode, definition);
            }

            return GenerateSortedDefinitionsList(retrievedDefinitions.Values.ToList());
        }

        /// <summary>
        /// Orders definitions in passes: roots first, then on each pass every pending definition
        /// whose parent code is already registered. For A (no parent), C (parent B), B (parent A):
        /// roots give [A]; pass one skips C, then takes B; pass two takes C, giving A, B, C.
        /// </summary>
        private IReadOnlyList<ArtefactSetTemplateCategoryDefinition> GenerateSortedDefinitionsList(List<ArtefactSetTemplateCategoryDefinition> retrievedDefinitions)
        {
            // Starts at 1 only so the first pass runs; afterwards it holds the count resolved in
            // the pass just finished.
            int resolvedCountInLastPass = 1;
            var registered = new HashSet<string>();

            var pendingDefinitions = new List<ArtefactSetTemplateCategoryDefinition>(retrievedDefinitions);
            var sortedDefinitions = new List<ArtefactSetTemplateCategoryDefinition>(retrievedDefinitions.Count);

            // Pull out those that have NO PARENT
            sortedDefinitions.AddRange(pendingDefinitions.Where(d => string.IsNullOrWhiteSpace(d.ParentArtefactSetTemplateCategoryCode)));

            foreach(var definition in sortedDefinitions)
            {
                registered.Add(definition.ArtefactSetTemplateCategoryCode);
                pendingDefinitions.Remove(definition);
            }

            // Keep going until nothing is resolved or we have finished processing
            while (pendingDefinitions.Count > 0 && resolvedCountInLastPass > 0)
            {
                resolvedCountInLastPass = 0;

                int i = 0;
                // The index only advances when nothing is removed, because removing the current
                // item shifts the next one into slot i.
                while(i < pendingDefinitions.Count)
                {
                    var definition = pendingDefinitions[i];

                    if (registered.Contains(definition.ParentArtefactSetTemplateCategoryCode))
                    {
                        sortedDefinitions.Add(definition);
                        registered.Add(definition.ArtefactSetTemplateCategoryCode);
                        pendingDefinitions.Remove(definition);

                        resolvedCountInLastPass++;
                    }
                    else
                    {
                        i++;
                    }
                }
            }

            // Anything left has an unknown parent or sits in a cycle; it is dropped from the
            // result with a warning, not an exception.
            foreach(var definitionErrored in pendingDefinitions)
            {
                _logger.LogWarning("Failed to identify parent artefact set template category {parentSetTemplateCategoryCode} for the category with code '{setTemplateCategoryCode}' during registration!\r\nCategory will not be registered.", definitionErrored.ParentArtefactSetTemplateCategoryCode, definitionErrored.ArtefactSetTemplateCategoryCode);
            }

            return sortedDefinitions;
        }
    }
}
