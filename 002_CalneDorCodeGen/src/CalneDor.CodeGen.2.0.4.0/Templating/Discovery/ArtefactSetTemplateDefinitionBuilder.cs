/*
 * Gathers one artefact set template definition from each discovered factory and returns them as a
 * list. It throws ArgumentException on the first set template code seen twice, so a duplicate
 * yields no partial list.
 */
namespace CalneDor.CodeGen.Templating.Discovery
{
    using System;
    using System.Collections.Generic;
    using CalneDor.CodeGen.Contracts.TemplateSources;

    public class ArtefactSetTemplateDefinitionBuilder
    {
        private readonly IArtefactSetTemplateFactoryDiscoverer _factoryDiscoverer;

        public ArtefactSetTemplateDefinitionBuilder(
            IArtefactSetTemplateFactoryDiscoverer factoryDiscoverer)
        {
            _factoryDiscoverer = factoryDiscoverer;
        }

        public IReadOnlyList<ArtefactSetTemplateDefinition> GetArtefactSetTemplateDefinitions()
        {
            var definitionFactories = _factoryDiscoverer.GetDefinitionFactories();

            // Uses the default string comparer, which is case-sensitive, so codes "Foo" and "foo"
            // both pass here, even though the applicator matches child records ignoring case.
            var templateDefinitions = new Dictionary<string, ArtefactSetTemplateDefinition>(definitionFactories.Count);

            foreach (var definitionFactory in definitionFactories)
            {
                // GetDefinition is called once per factory per invocation of this method.
                var templateDefinition = definitionFactory.GetDefinition();

                if (templateDefinitions.ContainsKey(templateDefinition.ArtefactSetTemplateCode))
                {
                    throw new ArgumentException("Duplicate set template code identified! '" + templateDefinition.ArtefactSetTemplateCode + "'", nameof(templateDefinition.ArtefactSetTemplateCode));
                }

                templateDefinitions.Add(templateDefinition.ArtefactSetTemplateCode, templateDefinition);
            }

            // Copies the dictionary values into a new list, so the caller receives a list detached
            // from the dictionary.
            var finalDefinitions = new List<ArtefactSetTemplateDefinition>(templateDefinitions.Values);
            return finalDefinitions;
        }
    }
}
