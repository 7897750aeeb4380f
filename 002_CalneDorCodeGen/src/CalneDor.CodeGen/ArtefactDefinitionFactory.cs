/*
 * Builds a generation-time Artefact from a stored artefact definition. It copies the name, looks
 * up the data structure through the shared cache, and resolves each stored property value as a
 * token template. The tokens are built from the definition together with the properties inherited
 * from ancestor artefacts.
 */
using System;
using System.Collections.Generic;
using CalneDor.Core;
using CalneDor.Core.CodeGen;
using CalneDor.Core.Design;
using System.Threading.Tasks;

namespace CalneDor.CodeGen
{
    public class ArtefactDefinitionFactory : IArtefactDefinitionFactory
    {
        private readonly DataStructureDefinitionCache _dataStructureDefinitionCache;

        public ArtefactDefinitionFactory(DataStructureDefinitionCache dataStructureDefinitionCache)
        {
            _dataStructureDefinitionCache = dataStructureDefinitionCache;
        }

        /// <summary>
        /// Loads the definition by id and delegates to the definition-based overload, so both entry
        /// points fill the artefact the same way.
        /// </summary>
        public async Task<Artefact> CreateArtefactAsync(int artefactId, IReadOnlyDictionary<string, string> ancestorProperties)
        {
            ArtefactEdit artefactEdit = await ArtefactEdit.GetArtefactAsync(artefactId);

            return await CreateArtefactAsync(artefactEdit, ancestorProperties);
        }

        public async Task<Artefact> CreateArtefactAsync(ArtefactEdit artefactEdit, IReadOnlyDictionary<string, string> ancestorProperties)
        {
            Artefact artefact = new Artefact();

            await ApplyArtefactDefinition(artefactEdit, artefact, ancestorProperties);

            return artefact;
        }

        private async Task ApplyArtefactDefinition(ArtefactEdit artefactEdit, Artefact artefact, IReadOnlyDictionary<string, string> ancestorProperties)
        {
            artefact.ArtefactName = artefactEdit.ArtefactName;
            artefact.DataStructure = await _dataStructureDefinitionCache.GetDataStructureAsync(artefactEdit.DataStructureId);
            ApplyArtefactPropertyDefinitions(artefactEdit, artefact, ancestorProperties);
        }

        private void ApplyArtefactPropertyDefinitions(ArtefactEdit artefactEdit, Artefact artefact, IReadOnlyDictionary<string, string> ancestorProperties)
        {
            string artefactPropertyValue;

            // The token set is built once, before the loop, and is not updated inside it, so a
            // property resolved here cannot serve as a token for another property of the same
            // artefact.
            var tokenReplacementDictionary = GenerationTokenFactory.BuildGenerationTokens(artefactEdit, ancestorProperties);

            foreach (var definitionArtefactProperty in artefactEdit.ArtefactProperties)
            {
                // The stored value is treated as a template, and Tokeniser.Replace substitutes the
                // tokens from the dictionary built above.
                artefactPropertyValue = Tokeniser.Replace(definitionArtefactProperty.ArtefactPropertyValue, tokenReplacementDictionary);

                artefact.Properties.Add(definitionArtefactProperty.ArtefactPropertyName, artefactPropertyValue);
            }
        }

    }
}
