/*
 * Asks each discovered definition factory for its template definition and collects the results
 * keyed by template code. It throws ArgumentException when two factories return the same code, so
 * a clash stops the whole build instead of one definition silently replacing another.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Templating;

using System.Collections.Generic;
using System;

namespace CalneDor.CodeGen.Templating.Discovery
{
    public class ArtefactTemplateDefinitionBuilder
    {
        private readonly IArtefactTemplateFactoryDiscoverer _factoryDiscoverer;
        
        public ArtefactTemplateDefinitionBuilder(IArtefactTemplateFactoryDiscoverer factoryDiscoverer)
        {
            _factoryDiscoverer = factoryDiscoverer;
        }

        public IReadOnlyList<ArtefactTemplateDefinition> GetArtefactTemplateDefinitions()
        {
            var definitionFactories = _factoryDiscoverer.GetDefinitionFactories();
            // The capacity is sized to the factory count, since each factory adds at most one
            // entry.
            var templateDefinitions = new Dictionary<string, ArtefactTemplateDefinition>( definitionFactories.Count );
            ArtefactTemplateDefinition definition;
            foreach (var templateDefinitionFactory in definitionFactories)
            {
                definition = templateDefinitionFactory.GetDefinition();
                // Keys use the dictionary's default ordinal comparer, so codes that differ only in
                // case count as distinct.
                if ( templateDefinitions.ContainsKey( definition.ArtefactTemplateCode ) ) throw new ArgumentException( $"Duplicate template code identified! '{definition.ArtefactTemplateCode}'", nameof(ArtefactTemplateDefinition.ArtefactTemplateCode) );
                templateDefinitions.Add( definition.ArtefactTemplateCode, definition );
            }

            // Returns a new list copied from the dictionary values, so callers do not hold the
            // dictionary itself.
            return new List<ArtefactTemplateDefinition>( templateDefinitions.Values );
        }
    }
}
