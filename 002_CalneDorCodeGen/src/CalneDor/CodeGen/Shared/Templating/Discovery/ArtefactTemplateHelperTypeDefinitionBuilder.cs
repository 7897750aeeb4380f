/*
 * Asks each discovered helper type factory for its definition and gathers the results keyed by
 * helper type code. It throws ArgumentException on a repeated code, so one list never carries two
 * definitions with the same code.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Templating;

using System.Collections.Generic;
using System;

namespace CalneDor.CodeGen.Templating.Discovery
{
    public class ArtefactTemplateHelperTypeDefinitionBuilder
    {
        private readonly IArtefactTemplateHelperTypeFactoryDiscoverer _factoryDiscoverer;

        public ArtefactTemplateHelperTypeDefinitionBuilder(IArtefactTemplateHelperTypeFactoryDiscoverer factoryDiscoverer)
        {
            _factoryDiscoverer = factoryDiscoverer;
        }

        /// <summary>
        /// Despite its name, this returns helper type definitions, one per factory. The codes in
        /// the result are unique.
        /// </summary>
        public IReadOnlyList<ArtefactTemplateHelperTypeDefinition> GetArtefactTemplateDefinitions()
        {
            var definitionFactories = _factoryDiscoverer.GetDefinitionFactories();
            // The capacity matches the factory count, because each factory supplies exactly one
            // definition.
            var templateHelperDefinitions = new Dictionary<string, ArtefactTemplateHelperTypeDefinition>( definitionFactories.Count );
            ArtefactTemplateHelperTypeDefinition definition;
            foreach (var templateDefinitionFactory in definitionFactories)
            {
                definition = templateDefinitionFactory.GetDefinition();
                // The key check is ordinal and case-sensitive, so "Json" and "JSON" would both be
                // accepted.
                if ( templateHelperDefinitions.ContainsKey( definition.ArtefactTemplateHelperTypeCode ) ) throw new ArgumentException( $"Duplicate template helper code identified! '{definition.ArtefactTemplateHelperTypeCode}'", nameof( ArtefactTemplateHelperTypeDefinition.ArtefactTemplateHelperTypeCode ) );
                templateHelperDefinitions.Add( definition.ArtefactTemplateHelperTypeCode, definition );
            }

            // Copies the dictionary values into a fresh list for the caller.
            return new List<ArtefactTemplateHelperTypeDefinition>( templateHelperDefinitions.Values );
        }
    }
}
